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
        Host.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(Host.PersistentDataPath);
        Scenes.Register();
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
    }

    static void OpenLevelOne()
    {
    }

    // ---- the level ----

    static void ShootOnce()
    {
    }

    static void Quit()
    {
    }
}
