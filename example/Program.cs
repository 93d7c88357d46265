/*
 * Plays the game headlessly from its first scene through the menu, level 1, a single shot and
 * quitting, printing what a player would see at each stage. Host owns the save folder, the frame
 * stepping and the simulated input, and every stage advances the game only by calling into it. The
 * stages must run in the order Main calls them. ShowMenu needs the menu fully loaded, OpenLevelOne
 * leaves level1 active for ShootOnce, and Quit returns to Main before pressing Escape. Waits are
 * bounded frame counts, and some of them throw when the expected scene never appears.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the game from its first scene as the Unity player would, printing what a
/// player would see.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder is the first argument, or "save" under the working directory, made
        // absolute and created before any scene is loaded.
        Host.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(Host.PersistentDataPath);
        Scenes.Register();
        // Unity applies LoadScene on a later frame, so the frame that follows is what actually
        // brings the first scene up.
        SceneManager.LoadScene(Scenes.First);
        Host.Frame();

        ShowMenu();
        OpenLevelOne();

        ShootOnce();
        Quit();
    }

    // ---- the menu ----

    static void ShowMenu()
    {
        // Waits up to 1000 frames and throws rather than read labels from a menu that is still
        // building.
        if (!Host.FramesUntil(MenuLoaded, 1000)) throw new InvalidOperationException("The menu did not finish loading.");
        Console.WriteLine("Silver: " + LabelText("Canvas/Main/Levels/Top/YinBi/Txt_Yinbi"));
        Console.WriteLine("Gold: " + LabelText("Canvas/Main/Levels/Top/JinBi/Txt_Jinbi"));
        Console.WriteLine("Stamina: " + LabelText("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        foreach (GameObject button in LevelsControl.Instance.ListLevels)
        {
            // A level counts as locked only when its LevelImage sprite has the same name as the
            // Locked sprite.
            bool locked = button.transform.Find("LevelImage").GetComponent<UnityEngine.UI.Image>().sprite.name == LevelsControl.Instance.Locked.name;
            Transform stars = button.transform.Find("ShowStars");
            int shown = 0;
            // Stars are counted only while ShowStars is active; otherwise the level reports 0 even
            // if star children are active.
            if (stars.gameObject.activeSelf)
                for (int i = 0; i < stars.childCount; i++)
                    if (stars.GetChild(i).gameObject.activeSelf) shown++;
            Console.WriteLine("Level " + button.GetComponent<LevelEvent>().level.Name + ": " + (locked ? "locked" : "unlocked") + ", " + shown + " stars");
        }
    }

    /// <summary>Main is up, its loading screen has reached 100 and the level pages are built.</summary>
    static bool MenuLoaded()
    {
        return SceneManager.GetActiveScene().name == "Main" && UILoadingOneScene.Instance != null
            && !UILoadingOneScene.Instance.NeedLoading && LevelsControl.Instance.ListLevels.Count > 0;
    }

    static string LabelText(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    static void OpenLevelOne()
    {
        Host.Click(GameObject.Find("Canvas/Main/Center/Btn_Levels"));
        Host.Frame();
        foreach (GameObject button in LevelsControl.Instance.ListLevels)
            if (button.GetComponent<LevelEvent>().level.Name == "1") Host.Click(button);
        Transform panel = GameObject.Find("Canvas/Main/Levels/LevelStart").transform;
        Console.WriteLine("Start panel: " + panel.Find("Tittle/Text").GetComponent<UnityEngine.UI.Text>().text);
        Transform props = panel.Find("Props");
        for (int i = 0; i < props.childCount; i++)
        {
            Transform target = props.GetChild(i);
            // Only children named TargetImPrefabs are listed; any other child of Props is skipped.
            if (target.name != "TargetImPrefabs") continue;
            // The count shows under Image/Text when the Image child is active, and under
            // txt_AimScore otherwise.
            Transform count = target.Find("Image").gameObject.activeSelf ? target.Find("Image/Text") : target.Find("txt_AimScore");
            Console.WriteLine("Target: " + target.GetComponent<UnityEngine.UI.Image>().sprite.name + " x" + count.GetComponent<UnityEngine.UI.Text>().text);
        }
        Host.Click(panel.Find("StartBtn").gameObject);
        // The start click must make level1 the active scene within 100 frames, or this throws.
        if (!Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level1", 100)) throw new InvalidOperationException("Level 1 did not load.");
        Console.WriteLine("Entered level1");
    }

    // ---- the level ----

    static void ShootOnce()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + ": one shot ==");
        // The result is not checked, so after 500 frames the shot goes ahead even if AniPlayEnd
        // never became true.
        Host.FramesUntil(() => GameManager.Instance != null && GameManager.Instance.AniPlayEnd, 500);
        Host.Frames(2);
        GameObject launchBall = GameObject.FindGameObjectWithTag("LaunchBall");
        GameObject target = NearestClusterBall(launchBall.transform.position);
        int before = GameObject.FindGameObjectsWithTag("Balls").Length;
        // The pointer works in screen pixels, so the target's world position is projected through
        // the main camera.
        Vector3 aim = Camera.main.WorldToScreenPoint(target.transform.position);
        Console.WriteLine("Board: " + before + " balls. Aiming the " + launchBall.GetComponent<Ball>().fruit_type
            + " ball at the " + target.GetComponent<Ball>().fruit_type + " ball at " + (Vector2)target.transform.position
            + " (screen " + (Vector2)aim + ")");

        // The pointer enters the launch area, aims, presses and releases there.
        GameObject launchArea = GameObject.Find("Canvas/" + Tags.TOUCHAREA);
        // The input order is enter the launch area, place the pointer, press for one frame,
        // release, then click on the same area.
        Host.Hover(launchArea, true);
        Host.Pointer(aim);
        Host.Frame();
        Host.Press(true);
        Host.Frame();
        Host.Press(false);
        Host.Click(launchArea);
        Host.Frame();
        // Landed means the launch ball has been destroyed, which Unity's null check sees, and
        // BallControl is no longer checking.
        bool landed = Host.FramesUntil(() => launchBall == null && !BallControl._instance.isCheck, 500);
        // Another 60 frames are allowed before the board is counted again.
        Host.Frames(60);

        Console.WriteLine(landed ? "The ball landed." : "The ball is still flying.");
        Console.WriteLine("Board: " + GameObject.FindGameObjectsWithTag("Balls").Length + " balls");
        Console.WriteLine("Score: " + GameObject.Find("Canvas/Top/Txt_Score").GetComponent<UnityEngine.UI.Text>().text);
        Console.WriteLine("Steps: " + GameObject.Find("Canvas/Top/Txt_Steps").GetComponent<UnityEngine.UI.Text>().text);
        Console.WriteLine("Aims left: " + AimsLeft());
    }

    /// <summary>The cluster ball nearest to a point (the launch ball: the bottom of the cluster).</summary>
    static GameObject NearestClusterBall(Vector3 from)
    {
        GameObject nearest = null;
        foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Balls"))
            if (nearest == null || (ball.transform.position - from).magnitude < (nearest.transform.position - from).magnitude)
                nearest = ball;
        return nearest;
    }

    /// <summary>The aims panel as shown: each aim's icon and the count left, or "done".</summary>
    static string AimsLeft()
    {
        string text = "";
        // Entries are joined with ", ", for example two aims give "a 3, b done"; the separator is
        // added only once text is non-empty.
        foreach (UIAimItem item in GameObject.Find("Canvas/UIAim/Aims").GetComponentsInChildren<UIAimItem>())
            text += (text.Length > 0 ? ", " : "") + item.img_AimType.sprite.name + " "
                + (item.go_Complete.activeSelf ? "done" : item.txt_Nums.text);
        // An empty panel reports "none".
        return text.Length > 0 ? text : "none";
    }

    static void Quit()
    {
        // Quit is called from inside the level, so it first returns to Main, where Escape opens
        // the main stop window.
        BackToMain();
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Host.Click(GameObject.Find("Canvas/UIMainStopWindow/Window/Menu/Btn_Quit"));
        // Stamina is read back through PersonSystem.LoadPower after the quit click, so it shows
        // what was saved.
        Console.WriteLine("Quit: " + (Host.QuitRequested ? "the game quit" : "the game did not quit") + ", saved stamina " + PersonSystem.LoadPower().Num);
    }

    /// <summary>Leaves the level for the menu through its pause window's exit button.</summary>
    static void BackToMain()
    {
        Host.Click(GameObject.Find("Canvas/Top/Btn_Stop"));
        // One frame lets the pause window appear before its exit button is looked up.
        Host.Frame();
        Host.Click(GameObject.Find("Canvas/UIStopWindowInfo/GameObject/Menu/Btn_Exit"));
        // Uses the same 1000-frame menu check as ShowMenu.
        if (!Host.FramesUntil(MenuLoaded, 1000)) throw new InvalidOperationException("The menu did not finish loading.");
    }
}
