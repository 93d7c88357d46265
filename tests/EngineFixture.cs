using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (singletons, the engine): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and an empty save folder for each test.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Host.Reset();
        Directory.CreateDirectory(SaveFolder);
        Host.PersistentDataPath = SaveFolder;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(SaveFolder, true);
    }

    /// <summary>A save as a returning player has it (the template plus the given changes).</summary>
    protected static void Saved(int hearts = 30, double minutesAway = 0, float residueMins = 3, float residueSecs = 60)
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetPower(new Power { Num = hearts, LastExit = DateTime.Now.AddMinutes(-minutesAway).ToString(), residueMins = residueMins, residueSecs = residueSecs });
    }

    /// <summary>Changes the game data in the copy that the game reads (its save folder).</summary>
    protected static void ChangeGameData(string text, string replacement)
    {
        GlobalSystem.LoadXmlDoc();
        string data = Path.Combine(Host.PersistentDataPath, "Properties.xml");
        File.WriteAllText(data, File.ReadAllText(data).Replace(text, replacement));
    }

    /// <summary>Starts the game from its first scene, as the player does, and waits until the
    /// menu has loaded (loading screen at 100, level buttons built).</summary>
    protected static void StartGame()
    {
        // Statics that outlive a start, back at their first values.
        Physicalpower.TimeMinute = 3;
        Physicalpower.TimeSeconds = 60f;
        Physicalpower.isOnAdd = true;
        Together.TGSDK.Reset();
        Scenes.Register();
        SceneManager.LoadScene(Scenes.First);
        Host.Frame();
        Assert.True(Host.FramesUntil(MenuLoaded, 1000), "the menu did not load");
    }

    /// <summary>A level's prop bar: bomb, add steps, change.</summary>
    protected static UIPropItem[] PropRow()
    {
        return GameObject.Find("Canvas/UIProp/Menu/Props").GetComponentsInChildren<UIPropItem>();
    }

    protected static bool MenuLoaded()
    {
        return SceneManager.GetActiveScene().name == "Main" && UILoadingOneScene.Instance != null
            && !UILoadingOneScene.Instance.NeedLoading && LevelsControl.Instance.ListLevels.Count > 0;
    }

    /// <summary>From the menu: the level picker, the level's button, its start button; waits until
    /// the level scene has loaded.</summary>
    protected static void EnterLevel(int level)
    {
        Host.Click(GameObject.Find("Canvas/Main/Center/Btn_Levels"));
        Host.Frame();
        Host.Click(LevelsControl.Instance.ListLevels[level - 1]);
        Host.Click(GameObject.Find("Canvas/Main/Levels/LevelStart/StartBtn"));
        Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level" + level, 100), "level " + level + " did not load");
    }
}
