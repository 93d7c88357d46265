using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

/// <summary>
/// The engine's part that Unity's scene files play: registers the scenes and prefabs with the
/// engine stand-in, each with just the objects, components, names, tags and field links that the
/// scripts look up or bind. Art is a blank placeholder.
/// </summary>
public static partial class Scenes
{
    /// <summary>The first scene (build index 0): the loading screen, which loads Main.</summary>
    public const string First = "Loading";

    public static void Register()
    {
        Host.AddScene(First, BuildLoading);
        Host.AddScene("Main", BuildMain);
        for (int i = 1; i <= 30; i++)
        {
            int level = i;
            Host.AddScene("level" + level, () => BuildLevel(level));
        }
        Host.AddScene("Game_Endless", () => BuildLevel(0));
        Host.AddScene("Game_RobPoint", () => BuildLevel(0));
        RegisterMainPrefabs();
        RegisterLevelPrefabs();
    }

    static void BuildLoading()
    {
        Transform canvas = Ui("Canvas", null);
        UILoading loading = canvas.gameObject.AddComponent<UILoading>();
        loading.slider_Progress = Ui("Slider", canvas).gameObject.AddComponent<Slider>();
        loading.txt_ShowProgress = Label("Txt_Progress", canvas);
    }

    /// <summary>The objects that outlive scene loads (DontDestroyOnLoad): the data cache, the
    /// mail/task source and the sound player. They sit in Main; a second copy destroys itself.</summary>
    internal static void BuildPersistent()
    {
        Obj("DataCache", null).gameObject.AddComponent<DataCache>();
        Obj("Test", null).gameObject.AddComponent<Test>();
        Transform sound = Obj("Sound", null);
        Sound player = sound.gameObject.AddComponent<Sound>();
        player.audioSourceMusic = sound.gameObject.AddComponent<AudioSource>();
        player.audioSourceVideo = sound.gameObject.AddComponent<AudioSource>();
        string[] clips = { "背景音乐", "发射", "发射接触", "失败", "泡泡破裂", "过关" };
        player.Clips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++) player.Clips[i] = Resources.Load<AudioClip>("Sounds/" + clips[i]);
    }

    // ---- building blocks ----

    /// <summary>A plain object under parent (a root when parent is null).</summary>
    internal static Transform Obj(string name, Transform parent, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent, false);
        return g.transform;
    }

    /// <summary>A UI object (with a RectTransform) under parent.</summary>
    internal static Transform Ui(string name, Transform parent, string tag = null)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent, false);
        return g.transform;
    }

    /// <summary>A UI object with a Text.</summary>
    internal static Text Label(string name, Transform parent)
    {
        return Ui(name, parent).gameObject.AddComponent<Text>();
    }

    /// <summary>A UI object with an Image showing a blank sprite.</summary>
    internal static Image Picture(string name, Transform parent)
    {
        Image image = Ui(name, parent).gameObject.AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    /// <summary>A UI button whose click calls the handler, wired as the editor does.</summary>
    internal static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        Button button = Ui(name, parent).gameObject.AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        if (onClick != null) Host.Wire(button.onClick, onClick);
        return button;
    }

    /// <summary>A blank placeholder sprite.</summary>
    internal static Sprite Blank(string name)
    {
        return Resources.Load<Sprite>("Sprites/" + name);
    }

    /// <summary>A blank placeholder texture (for the scripts that make sprites from textures).</summary>
    internal static Texture2D Tex(string name)
    {
        return Resources.Load<Texture2D>("Textures/" + name);
    }

    /// <summary>An inactive object (a window's menu, a panel shown later).</summary>
    internal static Transform Hidden(Transform t)
    {
        t.gameObject.SetActive(false);
        return t;
    }
}
