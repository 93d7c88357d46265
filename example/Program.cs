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
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + ": one shot ==");
        Host.FramesUntil(() => GameManager.Instance != null && GameManager.Instance.AniPlayEnd, 500);
        Host.Frames(2);
        GameObject launchBall = GameObject.FindGameObjectWithTag("LaunchBall");
        GameObject target = NearestClusterBall(launchBall.transform.position);
        int before = GameObject.FindGameObjectsWithTag("Balls").Length;
        Vector3 aim = Camera.main.WorldToScreenPoint(target.transform.position);
        Console.WriteLine("Board: " + before + " balls. Aiming the " + launchBall.GetComponent<Ball>().fruit_type
            + " ball at the " + target.GetComponent<Ball>().fruit_type + " ball at " + (Vector2)target.transform.position
            + " (screen " + (Vector2)aim + ")");

        // The pointer enters the launch area, aims, presses and releases there.
        GameObject launchArea = GameObject.Find("Canvas/" + Tags.TOUCHAREA);
        Host.Hover(launchArea, true);
        Host.Pointer(aim);
        Host.Frame();
        Host.Press(true);
        Host.Frame();
        Host.Press(false);
        Host.Click(launchArea);
        Host.Frame();
        bool landed = Host.FramesUntil(() => launchBall == null && !BallControl._instance.isCheck, 500);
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
        foreach (UIAimItem item in GameObject.Find("Canvas/UIAim/Aims").GetComponentsInChildren<UIAimItem>())
            text += (text.Length > 0 ? ", " : "") + item.img_AimType.sprite.name + " "
                + (item.go_Complete.activeSelf ? "done" : item.txt_Nums.text);
        return text.Length > 0 ? text : "none";
    }

    static void Quit()
    {
    }
}
