using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level windows, played in a level entered from Main as a player would: out of steps, the
/// fail window, pause, the timed aim, the guide and the return button; then what crosses
/// from the levels back to Main (the special modes' boards, the return commands).
/// </summary>
public class LevelWindowTests : EngineTest, IDisposable
{
    const string Top = "Canvas/Top/";
    const string AddSteps = "Canvas/UIUsingAddStepsWindowInfo/Menu/";
    const string Buy = "Canvas/UIBuyWindowInfo/Menu/";
    const string Fail = "Canvas/UIFailWindowInfo/Menu/";
    const string Pause = "Canvas/UIStopWindowInfo/GameObject/Menu/";
    const string Timer = "Canvas/UITime/Menu/";
    const string Guide = "Canvas/UIGuide/";
    const string Hearts = "Canvas/Main/Levels/Top/Power/Txt_Heart";
    const string StartPanel = "Canvas/Main/Levels/LevelStart/Tittle/Text";

    // The game prints lines every frame; unread, they only slow the long plays down.
    readonly TextWriter console = Console.Out;

    public LevelWindowTests() { Console.SetOut(TextWriter.Null); }

    void IDisposable.Dispose()
    {
        Console.SetOut(console);
        Dispose();
    }

    // ---- playing ----

    /// <summary>The levels before this one passed in the save, so that it is open.</summary>
    static void Unlock(int level)
    {
        PersonSystem.LoadXmlDoc();
        for (int i = 1; i < level; i++) PersonSystem.SetLevels(i.ToString(), 1);
    }

    /// <summary>Starts the game, enters the level from Main and waits for its centre animation.</summary>
    static void Play(int level)
    {
        Unlock(level);
        StartGame();
        EnterLevel(level);
        Assert.True(Host.FramesUntil(() => GameManager.Instance.AniPlayEnd, 500));
    }

    static GameObject Find(string path) { return GameObject.Find(path); }

    static bool Shown(string path) { return Find(path) != null; }

    static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }

    static void Tap(string path)
    {
        GameObject target = Find(path);
        Assert.True(target != null, path + " is not shown");
        Host.Click(target);
    }

    static void BackAtMain()
    {
        Assert.True(Host.FramesUntil(MenuLoaded, 1000), "the menu did not load");
    }

    static bool AddStepsShown() { return Shown(AddSteps + "Btn_Continue"); }

    static bool FailShown() { return Shown(Fail + "Txt_Level"); }

    // ---- shooting ----

    /// <summary>The launch ball waits in the launcher and nothing moves: a shot can be aimed.</summary>
    static bool ReadyToShoot()
    {
        GameObject ball = GameObject.FindGameObjectWithTag("LaunchBall");
        return ball != null && ball.transform.position.z == 0 && !BallControl._instance.isWork && !nextimage.Instance.isMove;
    }

    /// <summary>The pointer enters the launch area and aims at a ball (no lower than the game takes
    /// aim from), presses, releases and taps there; waits until the shot has landed.</summary>
    static void Shoot(GameObject launchArea, GameObject target)
    {
        GameObject ball = GameObject.FindGameObjectWithTag("LaunchBall");
        Vector3 aim = Camera.main.WorldToScreenPoint(target.transform.position);
        aim.y = Math.Max(aim.y, Screen.height * 0.23f);
        Host.Hover(launchArea, true);
        Host.Pointer(aim);
        Host.Frame();
        Host.Press(true);
        Host.Frame();
        Host.Press(false);
        Host.Frame();
        Host.Click(launchArea);
        Assert.True(Host.FramesUntil(() => ball == null && !BallControl._instance.isCheck, 300), "the shot did not land");
    }

    /// <summary>Fires at the balls the choice picks for the launch ball until the condition holds.</summary>
    static void ShootUntil(Func<bool> done, Func<GameObject, GameObject> choose)
    {
        GameObject area = Find("Canvas/" + Tags.TOUCHAREA);
        for (int shot = 0; shot < 40 && !done(); shot++)
        {
            Assert.True(Host.FramesUntil(() => ReadyToShoot() || done(), 300), "no ball to shoot");
            if (!done()) Shoot(area, choose(GameObject.FindGameObjectWithTag("LaunchBall")));
        }
        Assert.True(Host.FramesUntil(done, 100));
    }

    // Fruits are random: the shots aim at balls of another fruit than the launch ball's, so that
    // few burst and the level is neither passed nor cleared.
    static GameObject[] Others(GameObject launchBall)
    {
        Ball.FRUIT_TYPE fruit = launchBall.GetComponent<Ball>().fruit_type;
        return GameObject.FindGameObjectsWithTag("Balls").Where(b => b.GetComponent<Ball>().fruit_type != fruit).ToArray();
    }

    /// <summary>The outermost such ball, right and left by turns: the cluster grows sideways.</summary>
    static GameObject Sideways(GameObject launchBall)
    {
        float side = GameManager.Instance.GameSteps % 2 == 0 ? 1 : -1;
        return Others(launchBall).OrderByDescending(b => side * b.transform.position.x).First();
    }

    /// <summary>The nearest such ball: the cluster grows down to the launcher.</summary>
    static GameObject Downwards(GameObject launchBall)
    {
        return Others(launchBall).OrderBy(b => (b.transform.position - launchBall.transform.position).magnitude).First();
    }

    // ---- out of steps ----

    [Fact]
    public void OutOfStepsTheAddStepsWindowCountsFiveSecondsDownThenShowsTheFailWindow()
    {
        Play(4);
        ShootUntil(AddStepsShown, Sideways);
        Host.Frame();

        Assert.Equal("0", TextOf(Top + "Txt_Steps"));
        Assert.Equal("2", TextOf(AddSteps + "Txt_PropNums"));
        Assert.Equal("继续", TextOf(AddSteps + "Btn_Continue/Text"));
        Assert.Equal("4", TextOf(AddSteps + "Txt_CountDown"));
        Host.Frames(100);
        Assert.Equal("2", TextOf(AddSteps + "Txt_CountDown"));
        Assert.False(FailShown());
        Host.Frames(160);
        Assert.False(AddStepsShown());
        Assert.Equal("关卡4", TextOf(Fail + "Txt_Level"));
    }

    [Fact]
    public void ContinueSpendsOneAddStepsForFiveStepsAndWithoutStockOpensTheBuyWindowWhoseCloseFails()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetProps(Prop.PropTypes.ADDSTEPS, -1);
        Play(4);
        ShootUntil(AddStepsShown, Sideways);
        // The player reads the window first (a tap in the very frame it opens races the preview
        // queue, which is still handing the last ball on).
        Host.Frames(5);
        Tap(AddSteps + "Btn_Continue");
        Host.Frames(5);
        Assert.False(AddStepsShown());
        Assert.Equal("5", TextOf(Top + "Txt_Steps"));
        Assert.Equal(0, PersonSystem.LoadOneProps(Prop.PropTypes.ADDSTEPS).PropNums);

        ShootUntil(AddStepsShown, Sideways);
        Assert.Equal("0", TextOf(AddSteps + "Txt_PropNums"));
        Assert.Equal("购买", TextOf(AddSteps + "Btn_Continue/Text"));
        Host.Frames(5);
        Tap(AddSteps + "Btn_Continue");
        Assert.False(AddStepsShown());
        Assert.Equal("确定花费12金币购买道具吗？", TextOf(Buy + "Txt_Content"));
        Assert.Equal("1", TextOf(Buy + "Txt_PropNums"));
        // The countdown has stopped: the buy window waits for the player.
        Host.Frames(300);
        Assert.False(FailShown());
        Tap(Buy + "Btn_Close");
        Assert.False(Shown(Buy + "Btn_Close"));
        Assert.Equal("关卡4", TextOf(Fail + "Txt_Level"));
    }

    // ---- the fail window ----

    [Fact]
    public void AClusterBallReachingTheTriggerWallFailsAndTheLevelPageButtonLoadsTheFirstScene()
    {
        Play(4);
        ShootUntil(FailShown, Downwards);
        // Steps are left: the wall, not the end of the steps, failed the level.
        Assert.NotEqual("0", TextOf(Top + "Txt_Steps"));
        Assert.Equal("关卡4", TextOf(Fail + "Txt_Level"));

        Tap(Fail + "Btn_TurnToLevelPage");
        Host.Frame();
        Assert.Equal(Scenes.First, SceneManager.GetActiveScene().name);
        BackAtMain();
        Assert.Null(Find(StartPanel));
    }

    // ---- pause ----

    [Fact]
    public void PauseStopsTimeSwitchesTheSoundAndExitRestoresTimeAndGoesToMain()
    {
        Play(20);
        Tap(Top + "Btn_Stop");
        Host.Frame();
        Assert.True(Shown(Pause + "Btn_Exit"));
        string clock = TextOf(Timer + "Txt_Time");
        Host.Frames(100);
        Assert.Equal(clock, TextOf(Timer + "Txt_Time"));
        Assert.Equal(0f, Time.timeScale);

        Tap(Pause + "Btn_Voice");
        Tap(Pause + "Btn_Music");
        Assert.True(Shown(Pause + "Btn_Voice/VoiceClose"));
        Assert.True(Shown(Pause + "Btn_Music/MusicClose"));
        Assert.False(Sound.Instance.PlayVideo || Sound.Instance.PlayMusic || Sound.Instance.audioSourceMusic.isPlaying);
        Tap(Pause + "Btn_Voice");
        Assert.False(Shown(Pause + "Btn_Voice/VoiceClose"));
        Assert.True(Shown(Pause + "Btn_Music/MusicClose"));
        Assert.True(Sound.Instance.PlayVideo);

        Tap(Pause + "Btn_Exit");
        Assert.Equal(1f, Time.timeScale);
        BackAtMain();
        Assert.Null(Find(StartPanel));

        // The next level's pause window shows the sound as it is, and a tap switches it.
        EnterLevel(20);
        Assert.True(Host.FramesUntil(() => GameManager.Instance.AniPlayEnd, 500));
        Tap(Top + "Btn_Stop");
        Host.Frame();
        Assert.False(Shown(Pause + "Btn_Voice/VoiceClose"));
        Assert.True(Shown(Pause + "Btn_Music/MusicClose"));
        Tap(Pause + "Btn_Music");
        Assert.True(Sound.Instance.audioSourceMusic.isPlaying);
    }

    [Fact]
    public void TheBackKeyPausesASecondPressSavesTheHeartsAndQuitsButNotAfterASecondOfPlay()
    {
        Play(1);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Shown(Pause + "Btn_Exit"));
        Assert.Equal(0f, Time.timeScale);

        // Play goes on for over a second: the next press pauses again.
        Tap(Pause + "Btn_Continue");
        Assert.Equal(1f, Time.timeScale);
        Host.Frames(60);
        Assert.False(Shown(Pause + "Btn_Exit"));
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Shown(Pause + "Btn_Exit"));
        Assert.False(Host.QuitRequested);

        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Power saved = PersonSystem.LoadPower();
        Assert.Equal(25, saved.Num);
        Assert.NotEqual("", saved.LastExit);
    }

    // ---- timed aim ----

    [Fact]
    public void OnAScoreAimLevelTheTimerCountsDownAndThenShowsTheFailWindow()
    {
        Unlock(20);
        StartGame();
        EnterLevel(20);
        Host.Frame();
        Assert.Equal("1:30", TextOf(Timer + "Txt_Time"));
        Assert.Equal("1800", TextOf(Timer + "Txt_AimScore"));
        Host.Frames(1000);
        Assert.Equal("1:10", TextOf(Timer + "Txt_Time"));
        Assert.False(FailShown());
        Assert.True(Host.FramesUntil(FailShown, 3600));
        Assert.Equal("关卡20", TextOf(Fail + "Txt_Level"));
        Assert.Equal("0:0", TextOf(Timer + "Txt_Time"));
    }

    // ---- the guide ----

    [Fact]
    public void GuideStartsOnLevelOneAtFirstLoginAdvancesOnTapsAndShotsWithFreePropsAndEnds()
    {
        StartGame();
        EnterLevel(1);
        Host.Frame();
        Assert.False(GameManager.Instance.AniPlayEnd);
        Assert.Null(Find(Guide + "Guide01"));
        Assert.True(Host.FramesUntil(() => Shown(Guide + "Guide01"), 100));
        Assert.True(GameManager.Instance.AniPlayEnd);

        GuideShot("Guide01");
        GuideShot("Guide02");
        foreach (string panel in new[] { "Guide03", "Guide04", "Guide05", "Guide06" }) Tap(Guide + panel);
        GuideShot("Guide07");
        Tap(Guide + "Guide08");
        Assert.True(Shown(Guide + "PropMask"));
        GuideShot("Guide09");
        Assert.True(Shown(Guide + "Guide10"));
        Assert.False(Shown(Guide + "PropMask"));
        UsePropWhenReady(Prop.PropTypes.CHANGE);
        Assert.Equal("2", PropCount(Prop.PropTypes.CHANGE));
        Assert.Equal(2, PersonSystem.LoadOneProps(Prop.PropTypes.CHANGE).PropNums);
        GuideShot("Guide11");
        Tap(Guide + "Guide12");
        Host.Frame();
        Assert.DoesNotContain(Enumerable.Range(1, 12), i => Shown(Guide + "Guide" + i.ToString("00")));

        // Over: a prop costs one again.
        UsePropWhenReady(Prop.PropTypes.BOOM);
        Assert.Equal("1", PropCount(Prop.PropTypes.BOOM));
        Assert.Equal(1, PersonSystem.LoadOneProps(Prop.PropTypes.BOOM).PropNums);
    }

    [Fact]
    public void NoGuideAtALaterLogin()
    {
        StartGame();
        Host.Reset();
        Play(1);
        Host.Frames(10);
        Assert.Null(Find(Guide + "Guide01"));
    }

    /// <summary>A shot through the launch hole of the guide panel shown; the panel goes.</summary>
    static void GuideShot(string panel)
    {
        Assert.True(Shown(Guide + panel + "/LaunchArea"), panel);
        Assert.True(Host.FramesUntil(ReadyToShoot, 300));
        Shoot(Find(Guide + panel + "/LaunchArea"), Downwards(GameObject.FindGameObjectWithTag("LaunchBall")));
        Assert.False(Shown(Guide + panel));
    }

    /// <summary>The prop bar's button of a prop (the bar lists bomb, add steps, change).</summary>
    static GameObject PropButton(Prop.PropTypes type)
    {
        return Find("Canvas/UIProp/Menu/Props").transform.GetChild((int)type).gameObject;
    }

    static string PropCount(Prop.PropTypes type) { return PropButton(type).GetComponent<UIPropItem>().txt_PropNums.text; }

    static void UsePropWhenReady(Prop.PropTypes type)
    {
        Assert.True(Host.FramesUntil(ReadyToShoot, 300));
        Host.Click(PropButton(type));
    }

    // ---- the return button ----

    [Fact]
    public void TheReturnButtonGoesToMainAndGivesTheFiveHeartsBack()
    {
        Play(1);
        Tap(Top + "Btn_Return");
        BackAtMain();
        Assert.Equal("30", TextOf(Hearts));
    }

    [Fact]
    public void TheHeartsComeBackOnceAndLeavingThroughThePauseWindowGivesNone()
    {
        Play(1);
        Tap(Top + "Btn_Return");
        BackAtMain();
        EnterLevel(1);
        Assert.True(Host.FramesUntil(() => GameManager.Instance.AniPlayEnd, 500));
        Tap(Top + "Btn_Stop");
        Host.Frame();
        Tap(Pause + "Btn_Exit");
        BackAtMain();
        Assert.Equal("25", TextOf(Hearts));
    }

    // ==== from the levels back to Main ====

    // ---- the special modes ----

    [Fact]
    public void EndlessAndScoreAttackLoadTheirScenesWithTheFullDefaultBoard()
    {
        StartGame();
        foreach (string mode in new[] { "Endless", "RobPoint" })
        {
            Tap("Canvas/Main/Center/Btn_" + mode);
            Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "Game_" + mode, 10));
            Host.Frames(2);
            GameObject[] balls = GameObject.FindGameObjectsWithTag("Balls");
            Assert.Equal(60, balls.Length);
            Assert.DoesNotContain(balls, b => b.GetComponent<Ball>().fruit_type == Ball.FRUIT_TYPE.AIM);
            Tap(Top + "Btn_Return");
            BackAtMain();
        }
    }

    // ---- return commands ----

    [Fact]
    public void PauseReplayRestoresTimeAndMainReopensTheLevelsStartPanel()
    {
        Play(2);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Tap(Pause + "Btn_PlayAgain");
        Assert.Equal(1f, Time.timeScale);
        BackAtMain();
        Assert.Equal("关卡2", TextOf(StartPanel));
    }

    [Fact]
    public void FailWindowsPlayAgainAlsoReopensTheLevelsStartPanel()
    {
        Play(4);
        ShootUntil(FailShown, Downwards);
        Tap(Fail + "Btn_PlayAgain");
        BackAtMain();
        Assert.Equal("关卡4", TextOf(StartPanel));
    }

    /// <summary>Also the timed aim's other end: the score reached, time up passes.</summary>
    [Fact]
    public void ATimedLevelWhoseScoreIsReachedPassesWhenTimeIsUpAndThePassWindowsPlayAgainReopensIt()
    {
        const string replay = "Canvas/UIPassWindowInfo/Menu/Btn_PlayAgain";
        Play(20);
        // No shot can leave the score at the aim without its own end check passing the level:
        // the score the shots would have made is given.
        GameManager.Instance.Score = BallControl._instance.asd = 1800;
        Host.Frames(1000);
        Assert.False(Shown(replay));
        Assert.True(Host.FramesUntil(() => Shown(replay), 4500));
        Assert.Equal("0:0", TextOf(Timer + "Txt_Time"));
        Assert.False(FailShown());
        Tap(replay);
        BackAtMain();
        Assert.Equal("关卡20", TextOf(StartPanel));
    }
}
