/*
 * Plays the Main scene's side panels through taps, key presses, drags and frame runs. It then
 * checks on-screen texts, the save read back through PersonSystem, toasts and GUI labels. Most
 * tests seed the save first, through PersonSystem, Saved or ChangeGameData, and only then call
 * StartGame, so the menu comes up on that data. The path constants and small helpers turn
 * hierarchy paths into texts, visibility flags and clicks, and Tap, unlike Click, fails the test
 * when the button is hidden. Slide-away checks sample at two frame counts to pin the frame where a
 * panel is destroyed.
 */
using System;
using System.IO;
using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's panels played from the Main scene: tasks, add power, settings, gold for an
/// ad, the back key, the level pages and the log window.</summary>
public class MenuPanelTests : EngineTest
{
    /// <summary>
    /// These are hierarchy paths for GameObject.Find, which returns null once a panel is closed or
    /// destroyed; several tests assert on that null.
    /// </summary>
    const string TaskList = "Canvas/UITask/Menu/Scroll/Content";
    const string TaskBadge = "Canvas/Main/Center/Btns/Btn_Task/Img_TaskNums";
    const string FoodList = "Canvas/UIAddPower/Window/Menu/Scroll/Content";
    const string Top = "Canvas/Main/Levels/Top/";
    const string Pages = "Canvas/Main/Levels/ScrollView";

    static GameObject Find(string path) { return GameObject.Find(path); }

    static string Label(string path) { return Find(path).GetComponent<Text>().text; }

    static string Label(Transform row, string child) { return row.Find(child).GetComponent<Text>().text; }

    static void Click(string path) { Host.Click(Find(path)); }

    /// <summary>A tap on a row's button, which a player can only reach while it is shown.</summary>
    static void Tap(Transform row, string button)
    {
        GameObject target = row.Find(button).gameObject;
        // The button name is the assertion message, so a failure names the hidden button.
        Assert.True(target.activeInHierarchy, button);
        Host.Click(target);
    }

    static Transform Row(string list, int index) { return Find(list).transform.GetChild(index); }

    /// <summary>
    /// This reads the child's own flag (activeSelf), so the result does not depend on whether a
    /// parent is hidden.
    /// </summary>
    static bool Shown(Transform row, string child) { return row.Find(child).gameObject.activeSelf; }

    /// <summary>
    /// Distinct collapses the states of every level button, so a one-element result means all
    /// levels share one animator state.
    /// </summary>
    static string[] LevelStates() { return LevelsControl.Instance.ListLevels.Select(l => l.GetComponent<Animator>().state).Distinct().ToArray(); }

    // ---- tasks ----

    [Fact]
    public void ClaimingAFinishedTaskPaysItsRewardsMarksItAndDropsTheBadge()
    {
        PersonSystem.LoadXmlDoc();
        // Ten levels passed with one star each, plus tasks 1, 2 and 5 marked finished but not
        // claimed, give the badge its count of 3.
        for (int level = 1; level <= 10; level++) PersonSystem.SetLevels(level.ToString(), 1);
        foreach (string id in new[] { "1", "2", "5" }) PersonSystem.SetTaskFinished(id);
        StartGame();
        Assert.Equal("3", Label(TaskBadge + "/Txt_TaskNums"));

        Click("Canvas/Main/Center/Btns/Btn_Task");
        // Row 1 is a finished, unclaimed task, so its reward button is shown; row 2's button is
        // not.
        Transform task = Row(TaskList, 1);
        Assert.Equal("小有所成", Label(task, "Txt_Name"));
        Assert.Equal("10/10", Label(task, "Progress/Txt_Now") + "/" + Label(task, "Progress/Txt_Aim"));
        Assert.False(Shown(Row(TaskList, 2), "Btn_Reward"));
        Tap(task, "Btn_Reward");
        Host.Frames(2);

        Assert.True(Shown(task, "Img_IsGet"));
        Assert.False(Shown(task, "Btn_Reward"));
        Assert.True(PersonSystem.LoadTask()[1].isGet);
        // The claim pays into the save: the BOOM count and gold total read here, with the top
        // bar's gold label matching.
        Assert.Equal(5, PersonSystem.LoadOneProps(Prop.PropTypes.BOOM).PropNums);
        Assert.Equal(40, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal("40", Label(Top + "JinBi/Txt_Jinbi"));
        // Claiming one task leaves two finished but unclaimed, so the badge falls from 3 to 2.
        Assert.Equal("2", Label(TaskBadge + "/Txt_TaskNums"));
        Assert.Equal(new[] { "已获得奖励" }, Host.Toasts);
        // The reward window lists the task's rewards and closes itself after two seconds.
        Assert.True(UIInfoWindow.Instance.go_Menu.activeSelf);
        UITaskRewardItem[] rewards = Find("Canvas/UIInfoWindow/Menu/Scroll/Content").GetComponentsInChildren<UITaskRewardItem>();
        Assert.Equal(new[] { "X3", "X10" }, rewards.Select(r => r.txt_Count.text));
        Host.Frames(101);
        Assert.False(UIInfoWindow.Instance.go_Menu.activeSelf);
    }

    [Fact]
    public void TaskRowsShowTheSavedStateAndTheListSlidesAway()
    {
        // Three levels with three stars each; the first task was claimed in an earlier session.
        PersonSystem.LoadXmlDoc();
        for (int level = 1; level <= 3; level++) PersonSystem.SetLevels(level.ToString(), 3);
        PersonSystem.SetTaskFinished("1");
        PersonSystem.SetTaskGET("1");
        StartGame();
        // With no finished, unclaimed task, the badge object and the remind image are absent
        // rather than showing zero.
        Assert.Null(Find(TaskBadge));
        Assert.Null(Find("Canvas/Main/Center/Btns/Btn_ShowBtns/Img_Remind"));

        Click("Canvas/Main/Center/Btns/Btn_Task");
        // Row 0 is the claimed task, row 1 counts passed levels and row 4 counts stars.
        Transform claimed = Row(TaskList, 0), levels = Row(TaskList, 1), stars = Row(TaskList, 4);
        Assert.True(Shown(claimed, "Img_IsGet"));
        Assert.False(Shown(claimed, "Btn_Reward") || Shown(claimed, "Progress") || Shown(claimed, "Img_NotFinished"));
        Assert.True(Shown(levels, "Img_NotFinished") && Shown(levels, "Progress"));
        Assert.False(Shown(levels, "Btn_Reward"));
        Assert.Equal("3", Label(levels, "Progress/Txt_Now"));
        Assert.Equal("Level", levels.Find("Img_Icon").GetComponent<Image>().sprite.name);
        // Three levels at three stars each give 3 × 3 = 9 on the star task, against 3 on the level
        // task.
        Assert.Equal("9", Label(stars, "Progress/Txt_Now"));
        Assert.Equal("Star", stars.Find("Img_Icon").GetComponent<Image>().sprite.name);
        Transform reward = stars.Find("Rewards").GetChild(0);
        Assert.Equal("X2000", Label(reward, "Txt_Count"));
        Assert.Equal("YinBi", reward.GetComponent<Image>().sprite.name);

        Click("Canvas/UITask/Menu/Btn_Close");
        // Closing plays a slide: the list still exists after 50 frames and is gone after 52.
        Host.Frames(50);
        Assert.NotNull(Find(TaskList));
        Host.Frames(2);
        Assert.Null(Find(TaskList));
    }

    // ---- add power ----

    [Fact]
    public void FoodsRaiseHeartsUpToThirtyAndAreBoughtWithSilver()
    {
        Saved(hearts: 20);
        StartGame();
        Click(Top + "Power/Btn_AddPower");
        Transform juice = Row(FoodList, 0), salad = Row(FoodList, 1);
        Assert.Equal("20/30", Label("Canvas/UIAddPower/Window/Menu/Txt_Power"));
        Assert.Equal("1", Label(juice, "Num/Txt_Num"));
        Assert.Equal("900", Label(salad, "Btn_Buy/Txt_Price"));

        // Using the only juice raises the hearts from 20 to 25 in both the panel and the top bar
        // and takes XPOWER to zero. The row then offers its buy button.
        Tap(juice, "Btn_Use");
        Host.Frame();
        Assert.Equal("25/30", Label("Canvas/UIAddPower/Window/Menu/Txt_Power"));
        Assert.Equal("25", Label(Top + "Power/Txt_Heart"));
        Assert.Equal(0, PersonSystem.LoadOneProps(Prop.PropTypes.XPOWER).PropNums);
        Assert.True(Shown(juice, "Btn_Buy"));

        Tap(salad, "Btn_Buy");
        // The salad's 900 leaves 2100, so 3000 silver was on hand.
        Assert.Equal(2100, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal("2100", Label(Top + "YinBi/Txt_Yinbi"));
        Assert.Equal("1", Label(salad, "Num/Txt_Num"));
        Tap(salad, "Btn_Use");
        Host.Frame();
        // Twenty-five plus the salad's amount is capped at the panel's maximum, so it reads 30/30.
        Assert.Equal("30/30", Label("Canvas/UIAddPower/Window/Menu/Txt_Power"));
        Assert.Equal("30", Label(Top + "Power/Txt_Heart"));
        Assert.Equal(0, PersonSystem.LoadOneProps(Prop.PropTypes.XXPOWER).PropNums);

        // The feast takes the silver from 2100 to 100. The juice buy that follows is refused and
        // leaves the silver and the XPOWER count unchanged.
        Tap(Row(FoodList, 2), "Btn_Buy");
        Tap(juice, "Btn_Buy");
        Assert.Equal(100, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal(0, PersonSystem.LoadOneProps(Prop.PropTypes.XPOWER).PropNums);
        // Toasts are recorded in order, one per purchase attempt.
        Assert.Equal(new[] { "购买水果沙拉成功", "购买水果大餐成功", "银币不足" }, Host.Toasts);
    }

    [Fact]
    public void GoldFoodsNeedEnoughGoldRealMoneyFoodsOpenTheBuyWindowAndFullHeartsCannotEat()
    {
        // A store where the juice and the salad cost gold and the feast real money; no juice left.
        ChangeGameData("price=\"500\" money=\"0\" rmbprice=\"5\"", "price=\"40\" money=\"1\" rmbprice=\"5\"");
        ChangeGameData("price=\"900\" money=\"0\"", "price=\"20\" money=\"1\"");
        ChangeGameData("price=\"2000\" money=\"0\"", "price=\"2000\" money=\"2\"");
        PersonSystem.LoadXmlDoc();
        // Using the one juice before the game starts leaves the juice row at zero.
        PersonSystem.UseProp(Prop.PropTypes.XPOWER);
        StartGame();
        Click(Top + "Power/Btn_AddPower");
        Transform juice = Row(FoodList, 0), salad = Row(FoodList, 1);

        Tap(juice, "Btn_Buy");
        Assert.Equal(new[] { "金币不足" }, Host.Toasts);
        // A 40-gold juice against 30 gold is refused, and the balance stays 30.
        Assert.Equal(30, PersonSystem.LoadMoney(Tags.JINBI));

        Tap(salad, "Btn_Buy");
        // The 20-gold salad brings the gold from 30 down to 10, both in the save and in the top
        // bar.
        Assert.Equal(10, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal("10", Label(Top + "JinBi/Txt_Jinbi"));
        Assert.Equal("1", Label(salad, "Num/Txt_Num"));
        // Thirty hearts: the use button is there but does not take a tap.
        Assert.False(salad.Find("Btn_Use").GetComponent<Button>().enabled);
        // Tap still clicks because the button is shown; the disabled Button component is what
        // keeps the XXPOWER count at 1.
        Tap(salad, "Btn_Use");
        Assert.Equal(1, PersonSystem.LoadOneProps(Prop.PropTypes.XXPOWER).PropNums);
        // Five hearts spent: the panel opened again takes the tap.
        Physicalpower.heartnum = 25;
        Click(Top + "Power/Btn_AddPower");
        Tap(salad, "Btn_Use");
        Assert.Equal(0, PersonSystem.LoadOneProps(Prop.PropTypes.XXPOWER).PropNums);

        // A real-money price is rendered with two decimals, unlike the gold and silver prices.
        Assert.Equal("2000.00", Label(Row(FoodList, 2), "Btn_Buy/Txt_Price"));
        Tap(Row(FoodList, 2), "Btn_Buy");
        Assert.Equal("确定花费20金币购买道具吗？", Label("Canvas/UIBuyWindow/Menu/Txt_Content"));
        // Opening the buy window charges nothing, so the gold stays at 10.
        Assert.Equal(10, PersonSystem.LoadMoney(Tags.JINBI));
    }

    // ---- settings ----

    [Fact]
    public void SettingsSwitchMusicAndEffectsAndThePanelsSlideAway()
    {
        StartGame();
        // The music source is held for the whole test so its isPlaying can be checked after each
        // switch.
        AudioSource music = Sound.Instance.audioSourceMusic;
        Assert.True(music.isPlaying);
        Click("Canvas/Main/Center/Btns/Btn_Sound");
        Host.Frame();
        // FlapIm appears while a settings panel is up and is destroyed along with it.
        Assert.NotNull(Find("Canvas/FlapIm"));

        Click("Canvas/SoundPanel/Btn_Sound");
        Click("Canvas/SoundPanel/Btn_Vedio");
        Assert.False(Sound.Instance.PlayMusic || Sound.Instance.PlayVideo || music.isPlaying);
        // Each switch replaces its button with the opposite one; the ?? yields null only when both
        // finds return null.
        Assert.Null(Find("Canvas/SoundPanel/Btn_Sound") ?? Find("Canvas/SoundPanel/Btn_Vedio"));
        Click("Canvas/SoundPanel/Btn_NotSound");
        Click("Canvas/SoundPanel/Btn_NotVedio");
        Assert.True(Sound.Instance.PlayMusic && Sound.Instance.PlayVideo && music.isPlaying);
        Assert.Null(Find("Canvas/SoundPanel/Btn_NotSound") ?? Find("Canvas/SoundPanel/Btn_NotVedio"));

        // The toggle switches music and effects together and swaps both button pairs.
        Click("Canvas/SoundPanel/Tog_SoundOff");
        Assert.False(Sound.Instance.PlayMusic || Sound.Instance.PlayVideo || music.isPlaying);
        Assert.NotNull(Find("Canvas/SoundPanel/Btn_NotSound"));
        Assert.NotNull(Find("Canvas/SoundPanel/Btn_NotVedio"));
        Click("Canvas/SoundPanel/Tog_SoundOff");
        Assert.True(Sound.Instance.PlayMusic && Sound.Instance.PlayVideo && music.isPlaying);
        Assert.NotNull(Find("Canvas/SoundPanel/Btn_Sound"));
        Assert.NotNull(Find("Canvas/SoundPanel/Btn_Vedio"));

        Click("Canvas/SoundPanel/Btn_Confirm");
        // Fifty-two frames cover the close clip, after which the panel and FlapIm are both
        // destroyed.
        Host.Frames(52);
        Assert.Null(Find("Canvas/SoundPanel") ?? Find("Canvas/FlapIm"));

        Click("Canvas/Main/Center/Btns/Btn_State");
        Host.Frame();
        Assert.NotNull(Find("Canvas/FlapIm"));
        // A bare press closes the state panel; the same press leaves the sound panel up in the
        // next test.
        Host.Press(true);
        Host.Frames(53);
        Assert.Null(Find("Canvas/StatePanel") ?? Find("Canvas/FlapIm"));
    }

    [Fact]
    public void SettingsPanelIgnoresTapsAndStaysUntilItsCloseClipHasPlayed()
    {
        StartGame();
        Click("Canvas/Main/Center/Btns/Btn_Sound");
        // The press that closes the state panel does nothing here, even after 60 frames.
        Host.Press(true);
        Host.Frames(60);
        Assert.NotNull(Find("Canvas/SoundPanel"));

        Click("Canvas/SoundPanel/Btn_Quit");
        // Quit starts the close clip: the panel is still there after 50 frames and destroyed by
        // 52.
        Host.Frames(50);
        Assert.NotNull(Find("Canvas/SoundPanel"));
        Host.Frames(2);
        Assert.Null(Find("Canvas/SoundPanel"));

        // Opened again, it slides in afresh rather than closing at once.
        Click("Canvas/Main/Center/Btns/Btn_Sound");
        Host.Frames(2);
        Assert.NotNull(Find("Canvas/SoundPanel"));
    }

    // ---- gold for an ad ----

    [Fact]
    public void WatchingTheAdForGoldAddsFifty()
    {
        StartGame();
        // The ad count is taken before the tap, so the check is relative to whatever was shown
        // earlier.
        int ads = TGSDK.ShownAds.Count;
        Click(Top + "JinBi/Btn_AddJinbi");
        Click("Canvas/Main/Shopping/Menu/UIPay/Btn_GetJinbi");
        Host.Frame();

        Assert.Equal(ads + 1, TGSDK.ShownAds.Count);
        // The thirty gold on hand plus 50 for the ad gives 80.
        Assert.Equal(80, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal("80", Label(Top + "JinBi/Txt_Jinbi"));
        Assert.Equal(new[] { "获得50个金币" }, Host.Toasts);
    }

    // ---- back key ----

    [Fact]
    public void BackKeyOpensTheQuitWindowAndQuittingSavesThePower()
    {
        // Eight minutes away from 20 hearts refill two.
        Saved(hearts: 20, minutesAway: 8);
        StartGame();
        Assert.Equal("22", Label(Top + "Power/Txt_Heart"));

        Host.Key(KeyCode.Escape);
        Host.Frame();
        Click("Canvas/UIMainStopWindow/Window/Menu/Btn_Quit");

        Assert.True(Host.QuitRequested);
        Power saved = PersonSystem.LoadPower();
        Assert.Equal(22, saved.Num);
        // LastExit must be a time that DateTime.Parse accepts; the one-minute window tolerates the
        // test's own run time.
        Assert.InRange(DateTime.Now - DateTime.Parse(saved.LastExit), TimeSpan.Zero, TimeSpan.FromMinutes(1));
        // The remaining minutes of the running countdown are saved alongside the hearts.
        Assert.Equal(Physicalpower.TimeMinute, saved.residueMins);
    }

    [Fact]
    public void CancelSlidesTheQuitWindowAwayAndTheBackKeyOpensItAgain()
    {
        StartGame();
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Click("Canvas/UIMainStopWindow/Window/Menu/Btn_Cancel");
        // Cancel slides the window away: it is still present after 50 frames and gone after 52.
        Host.Frames(50);
        Assert.NotNull(Find("Canvas/UIMainStopWindow/Window"));
        Host.Frames(2);
        Assert.Null(Find("Canvas/UIMainStopWindow/Window"));

        Host.Key(KeyCode.Escape);
        // Escape reopens the window within two frames, and neither window has requested a quit.
        Host.Frames(2);
        Assert.NotNull(Find("Canvas/UIMainStopWindow/Window/Menu"));
        Assert.False(Host.QuitRequested);
    }

    // ---- level pages ----

    [Fact]
    public void DraggingThePickerTurnsThePageAndFlashesTheLevels()
    {
        Host.Pointer(new Vector3(600, 640, 0));   // where the player last touched: no drag when the pages are built
        StartGame();
        Click("Canvas/Main/Center/Btn_Levels");
        Host.Frame();
        GameObject view = Find(Pages);
        Assert.Equal("1/3", Label(Pages + "/Txt_Page"));
        // Twelve distinct local positions for the first twelve levels show that the first page was
        // laid out.
        Assert.Equal(12, LevelsControl.Instance.ListLevels.Take(12).Select(l => l.transform.localPosition).Distinct().Count());

        // A 500-pixel leftward drag turns to the next page and puts every level in the right-flash
        // state.
        Host.Drag(view, new Vector3(600, 640, 0), new Vector3(100, 640, 0));
        Assert.Equal("2/3", Label(Pages + "/Txt_Page"));
        Assert.Equal(new[] { "LevelRightFlash" }, LevelStates());
        Host.Frames(60);
        // Sixty frames let the scroll settle, and page 2 of 3 sits at (2 − 1) / (3 − 1) = 0.5.
        Assert.Equal(0.5f, view.GetComponent<ScrollRect>().horizontalNormalizedPosition, 3);

        Host.Drag(view, new Vector3(100, 640, 0), new Vector3(600, 640, 0));
        Assert.Equal("1/3", Label(Pages + "/Txt_Page"));
        // Dragging back the other way returns to page 1 and gives every level the left-flash state
        // instead.
        Assert.Equal(new[] { "LevelLeftFlash" }, LevelStates());
    }

    [Fact]
    public void PagesStopAtTheEndsAndAFlashPlaysToItsEndBeforeTheNext()
    {
        StartGame();
        Click("Canvas/Main/Center/Btn_Levels");
        Host.Frame();
        GameObject view = Find(Pages);
        Animator first = LevelsControl.Instance.ListLevels[0].GetComponent<Animator>();

        Host.Drag(view, new Vector3(600, 640, 0), new Vector3(100, 640, 0));
        Host.Frames(10);
        // Three forward drags from page 1 reach 3/3; the third has no page to turn to, so it stays
        // at 3.
        Host.Drag(view, new Vector3(600, 640, 0), new Vector3(100, 640, 0));
        Host.Drag(view, new Vector3(600, 640, 0), new Vector3(100, 640, 0));
        Assert.Equal("3/3", Label(Pages + "/Txt_Page"));
        // The first level's flash has moved past its start despite the later drags.
        Assert.True(first.GetCurrentAnimatorStateInfo(0).normalizedTime > 0);

        // A release where it was pressed turns nothing.
        Host.Drag(view, new Vector3(300, 640, 0), new Vector3(300, 640, 0));
        Host.Frames(60);
        Assert.Equal("3/3", Label(Pages + "/Txt_Page"));
        // Page 3 of 3 sits at (3 − 1) / (3 − 1) = 1.
        Assert.Equal(1f, view.GetComponent<ScrollRect>().horizontalNormalizedPosition, 3);
    }

    // ---- the log window ----

    [Fact]
    public void LogWindowShowsTheLinesLoggedSinceTheMenuCameUp()
    {
        StartGame();
        ErrorDisplay log = Find("ErrorDisplay").GetComponent<ErrorDisplay>();
        Host.Frame();
        // Nothing is drawn until Log is set, so GuiLabels starts empty.
        Assert.Empty(Host.GuiLabels);

        log.Log = true;
        Click("Canvas/Main/Center/Btns/Btn_Task");
        Host.Frame();
        // Exactly one label is drawn. It holds the lines collected while the component was
        // enabled, not only those logged after Log was set.
        string shown = Assert.Single(Host.GuiLabels);
        Assert.Contains("PageCount = 3\n", shown);
        Assert.Contains("任务1FalseFalse31\n", shown);
    }

    [Fact]
    public void LogWindowMissesTheLinesLoggedWhileDisabled()
    {
        StartGame();
        ErrorDisplay log = Find("ErrorDisplay").GetComponent<ErrorDisplay>();
        log.Log = true;
        log.enabled = false;
        // The component collects nothing while disabled, so the label ends with the last line and
        // its newline.
        Debug.Log("while disabled");
        log.enabled = true;
        Debug.Log("enabled again");
        Host.Frame();

        string shown = Assert.Single(Host.GuiLabels);
        Assert.DoesNotContain("while disabled", shown);
        Assert.EndsWith("enabled again\n", shown);
    }
}
