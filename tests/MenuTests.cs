/*
 * Plays the main menu from the example's scenes. Each test seeds the save through Saved, the
 * PersonSystem setters or ChangeGameData, then calls StartGame. It drives the menu with taps, key
 * presses and frame runs. It then reads scene texts, the save, PlayerPrefs, toasts, recorded ads
 * and console output. The helpers share state only through the live scene and the save folder:
 * StartAgain and BackToMain restart or reload on the same save, and Printed captures what the game
 * writes to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, played from the example's scenes as a player would: start the game, tap,
/// run frames, then read the scene's texts, the save file, the toasts and the console.
/// </summary>
public class MenuTests : EngineTest
{
    // ---- playing ----

    /// <summary>A later start: the game ended, only the save folder is left.</summary>
    static void StartAgain()
    {
        Host.Reset();
        StartGame();
    }

    /// <summary>Back from a level to the menu, as the level's exit does.</summary>
    static void BackToMain()
    {
        SceneManager.LoadScene("Main");
        // MenuLoaded is polled for up to 1000 frames, and the assert fails if the menu never comes
        // up.
        Assert.True(Host.FramesUntil(MenuLoaded, 1000));
    }

    static void Tap(string path)
    {
        Host.Click(GameObject.Find(path));
    }

    static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    /// <summary>Opens the level picker and taps a level; returns its start panel, or null.</summary>
    static Transform OpenLevel(string name)
    {
        Tap("Canvas/Main/Center/Btn_Levels");
        // Single finds the button by its level's Name and throws if no button matches, or more
        // than one does.
        Host.Click(LevelsControl.Instance.ListLevels.Single(b => b.GetComponent<LevelEvent>().level.Name == name));
        GameObject panel = GameObject.Find("Canvas/Main/Levels/LevelStart");
        // A locked level opens no panel, so Find returns null and this helper returns null as
        // well.
        return panel == null ? null : panel.transform;
    }

    /// <summary>What the game printed while the action ran.</summary>
    static string Printed(Action action)
    {
        StringWriter console = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(console);
        // Console.Out is restored in the finally block, so an exception from the action does not
        // leave later output captured.
        try { action(); }
        finally { Console.SetOut(old); }
        return console.ToString();
    }

    // ---- the save ----

    static int Owned(Prop.PropTypes type)
    {
        return PersonSystem.LoadOneProps(type).PropNums;
    }

    // ---- loading ----

    [Fact]
    public void LoadingRunsToOneHundredAndThePickerShowsLevelsStarsAndCoinsFromTheSave()
    {
        Saved();
        // SetLevels stores each level's stars, and SetMoney adds to the saved balance: 3000 + 234
        // and 30 + 12 give the 3234 and 42 checked below.
        PersonSystem.SetLevels("1", 3);
        PersonSystem.SetLevels("2", 1);
        PersonSystem.SetLevels("3", 2);
        PersonSystem.SetMoney(Tags.YINBI, 234);
        PersonSystem.SetMoney(Tags.JINBI, 12);
        Scenes.Register();
        // Loading begins from Scenes.First rather than StartGame, so the loading scene and its
        // stages are seen.
        SceneManager.LoadScene(Scenes.First);
        List<string> stages = new List<string>();
        Assert.True(Host.FramesUntil(() =>
        {
            // Each distinct explain text is recorded once, in the order first seen, while waiting
            // for the menu.
            if (UILoadingOneScene.Instance != null && !stages.Contains(UILoadingOneScene.Instance.toShowExplain))
                stages.Add(UILoadingOneScene.Instance.toShowExplain);
            return MenuLoaded();
        }, 1000));

        Assert.Equal(new[] { "正在加载..", "准备加载个人数据", "准备加载关卡", "即将开始游戏" }, stages);
        Assert.EndsWith("100%", UILoadingOneScene.Instance.txt_ShowProgress.text);
        Assert.False(UILoadingOneScene.Instance.go_LoadingMenu.activeSelf);

        Tap("Canvas/Main/Center/Btn_Levels");
        Host.Frame();
        Transform pages = GameObject.Find("Canvas/Main/Levels/ScrollView/Content").transform;
        // Thirty levels fill pages of twelve: 12 + 12 + 6.
        Assert.Equal(new[] { 12, 12, 6 }, Enumerable.Range(0, pages.childCount).Select(i => pages.GetChild(i).Find("Panel").childCount));
        Transform[] levels = Enumerable.Range(0, 3).SelectMany(p => Enumerable.Range(0, pages.GetChild(p).Find("Panel").childCount)
            .Select(i => pages.GetChild(p).Find("Panel").GetChild(i))).ToArray();
        // Levels are read page by page and cell by cell, so their Names must come out as 1 through
        // 30 in order.
        Assert.Equal(Enumerable.Range(1, 30).Select(i => i + ""), levels.Select(l => l.GetComponent<LevelEvent>().level.Name));
        // Levels 1-4 are unlocked (three passed, the next one open), 5 onward locked.
        Assert.Equal(new[] { "1", "2", "3", "4", "", "" }, levels.Take(6).Select(l => l.Find("LevelName").GetComponent<Text>().text));
        // Four unlocked and 30 − 4 = 26 locked, counted by comparing sprite names with the
        // control's two sprites.
        Assert.Equal(4, levels.Count(l => l.Find("LevelImage").GetComponent<Image>().sprite.name == LevelsControl.Instance.Unlocked.name));
        Assert.Equal(26, levels.Count(l => l.Find("LevelImage").GetComponent<Image>().sprite.name == LevelsControl.Instance.Locked.name));
        // The stars follow the save: 3, 1 and 2 for the passed levels, and 0 for the open level
        // and the first locked one.
        Assert.Equal(new[] { 3, 1, 2, 0, 0 }, levels.Take(5).Select(ShownStars));
        // The total is 3 + 1 + 2 = 6 stars.
        Assert.Equal("6", TextOf("Canvas/Main/Levels/Top/Stars/Txt_Stars"));
        Assert.Equal("3234", TextOf("Canvas/Main/Levels/Top/YinBi/Txt_Yinbi"));
        Assert.Equal("42", TextOf("Canvas/Main/Levels/Top/JinBi/Txt_Jinbi"));
    }

    static int ShownStars(Transform level)
    {
        Transform stars = level.Find("ShowStars");
        // A hidden star holder counts as zero, whatever its children's flags.
        if (!stars.gameObject.activeSelf) return 0;
        return Enumerable.Range(0, stars.childCount).Count(i => stars.GetChild(i).gameObject.activeSelf);
    }

    // ---- first login ----

    [Fact]
    public void FirstStartRecordsTheLoginAndTheNextStartSeesIt()
    {
        StartGame();
        // The first start reports no earlier login, yet it already writes LoginBefore="1" to the
        // save, and the next start reads that.
        Assert.False(DataCache.Instance.LoginBefore);
        Assert.Contains("LoginBefore=\"1\"", File.ReadAllText(Path.Combine(SaveFolder, "Person.xml")));

        StartAgain();
        Assert.True(DataCache.Instance.LoginBefore);
    }

    // ---- stamina ----

    [Fact]
    public void StaminaStartsFullCountsDownAfterSpendingIsSavedOnQuitAndRefillsWhileAway()
    {
        StartGame();
        Assert.Equal("30", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        // At 30 hearts the countdown panel is hidden.
        Assert.False(Physicalpower.Instance.go_Menu.activeSelf);

        // Starting level 1 costs five hearts, and back in the menu the countdown has begun.
        Host.Click(OpenLevel("1").Find("StartBtn").gameObject);
        Host.Frame();
        BackToMain();
        Assert.Equal("25", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        string countdown = TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time");
        // The 03:5 prefix means under four minutes left, with less than ten seconds gone.
        Assert.StartsWith("03:5", countdown);
        Host.Frames(50);
        // Fifty frames later the text has changed, so the countdown is ticking.
        Assert.NotEqual(countdown, TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time"));

        Host.Key(KeyCode.Escape);
        Host.Frame();
        Tap("Canvas/UIMainStopWindow/Window/Menu/Btn_Quit");
        Assert.True(Host.QuitRequested);
        Power saved = PersonSystem.LoadPower();
        Assert.Equal(25, saved.Num);
        // The countdown's remaining whole minutes, 3, go into the save with the 25 hearts.
        Assert.Equal(3, saved.residueMins);

        // Nine minutes away: two hearts more.
        saved.LastExit = DateTime.Now.AddMinutes(-9).ToString();
        PersonSystem.SetPower(saved);
        StartAgain();
        Assert.Equal("27", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        // The count of 27 is still under 30, so the countdown panel is shown again.
        Assert.True(Physicalpower.Instance.go_Menu.activeSelf);
    }

    [Fact]
    public void HeartsRefillToThirtyAtMostAndWhenTheCountdownRunsOut()
    {
        // Long away: full, timer hidden.
        Saved(hearts: 20, minutesAway: 120);
        StartGame();
        Assert.Equal("30", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        // One hundred twenty minutes would refill far past 30, but the count stops at the cap and
        // the timer is hidden.
        Assert.False(Physicalpower.Instance.go_Menu.activeSelf);

        // Away 5 minutes with 30 seconds left on the saved countdown: one heart for the four
        // minutes and one for the 30 seconds over the countdown, whose next heart then has 240 s
        // less those 30 s to go.
        Saved(hearts: 20, minutesAway: 5, residueMins: 0, residueSecs: 30);
        StartAgain();
        Assert.Equal("22", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        // The range 03:25 to 03:30 absorbs the seconds that pass while the game starts.
        Assert.Matches("^03:(2[5-9]|30)$", TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time"));

        // Back at once with one minute and five seconds left: within 4 s minute 0 starts, of 60 s,
        // and a heart comes when it runs out.
        Saved(hearts: 20, minutesAway: 0, residueMins: 1, residueSecs: 5);
        StartAgain();
        Assert.Equal("20", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        Assert.Matches("^01:0[0-5]$", TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time"));
        // Two hundred frames leave the heart count unchanged, with the countdown into the last
        // seconds of minute 0.
        Host.Frames(200);
        Assert.Equal("20", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        Assert.Matches("^00:5[5-9]$", TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time"));
        // The running countdown is shortened by writing 0.5 into the static TimeSeconds field;
        // within 30 frames the heart arrives.
        Physicalpower.TimeSeconds = 0.5f;
        Host.Frames(30);
        Assert.Equal("21", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        Assert.Equal("03:59", TextOf("Canvas/Main/Levels/Top/Power/Time/Txt_Time"));   // the next heart's four minutes, 59.9 s of minute 3
    }

    // ---- level start ----

    [Fact]
    public void UnlockedLevelOpensItsStartPanelAndStartSpendsFiveHeartsAndLoadsTheLevel()
    {
        StartGame();
        Tap("Canvas/Main/Center/Btn_Levels");
        Host.Click(LevelsControl.Instance.ListLevels[1]);
        // The second entry of ListLevels is locked on a fresh save, so tapping it opens no start
        // panel.
        Assert.Null(GameObject.Find("Canvas/Main/Levels/LevelStart"));

        Host.Click(LevelsControl.Instance.ListLevels[0]);
        Transform panel = GameObject.Find("Canvas/Main/Levels/LevelStart").transform;
        Assert.Equal("关卡1", panel.Find("Tittle/Text").GetComponent<Text>().text);
        Transform target = panel.Find("Props/TargetImPrefabs");
        Assert.Equal(LevelsControl.Instance.ListLevels[0].GetComponent<LevelEvent>().Target_Images[0].name, target.GetComponent<Image>().sprite.name);
        // The count text belongs to level 1's first aim.
        Assert.Equal("6", target.Find("Image/Text").GetComponent<Text>().text);

        Host.Click(panel.Find("Props/BOOM").gameObject);
        Assert.True(panel.Find("Props/BOOM/Choosed").gameObject.activeSelf);
        Host.Click(panel.Find("StartBtn").gameObject);
        // Starting takes 30 − 5 = 25 hearts, mirrors them into PlayerPrefs as tili, and records
        // the level number there.
        Assert.Equal(25, Physicalpower.heartnum);
        Assert.Equal(25, PlayerPrefs.GetInt("tili"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levelnum"));
        Prop[] cached = DataCache.Instance.PropsWhenInLevel.Where(p => p != null).ToArray();
        // Null slots are dropped before comparing; the cached props keep the panel's order, with
        // only BOOM chosen.
        Assert.Equal(new[] { Prop.PropTypes.BOOM, Prop.PropTypes.ADDSTEPS, Prop.PropTypes.CHANGE }, cached.Select(p => p.PropType));
        Assert.Equal(new[] { true, false, false }, cached.Select(p => p.isChoosed));
        Host.Frame();
        // The level scene is active one frame after the tap.
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartPanelShowsEveryAimAndTheScoreOfAScoreAim()
    {
        Saved();
        // With levels 2 and 9 passed, levels 3 and 10 can be opened.
        PersonSystem.SetLevels("2", 1);
        PersonSystem.SetLevels("9", 1);
        StartGame();

        Transform panel = OpenLevel("3");
        Transform props = panel.Find("Props");
        // Only children named TargetImPrefabs are aims. Level 3 has two, each asking for 5.
        Transform[] targets = Enumerable.Range(0, props.childCount).Select(props.GetChild).Where(t => t.name == "TargetImPrefabs").ToArray();
        List<Texture2D> images = LevelsControl.Instance.ListLevels[0].GetComponent<LevelEvent>().Target_Images;
        Assert.Equal(new[] { images[2].name, images[3].name }, targets.Select(t => t.GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { "5", "5" }, targets.Select(t => t.Find("Image/Text").GetComponent<Text>().text));

        Host.Click(panel.Find("Btn_Close").gameObject);
        Host.Frame();
        // Closing the panel is followed by a wait for MenuLoaded before the picker is used again.
        Assert.True(Host.FramesUntil(MenuLoaded, 1000));
        panel = OpenLevel("10");
        Transform target = panel.Find("Props/TargetImPrefabs");
        Assert.Equal("限时达到得分", panel.Find("NumberScoreText").GetComponent<Text>().text);
        Assert.Equal(images[7].name, target.GetComponent<Image>().sprite.name);
        // A score aim hides the count image and shows its target score, 2000, in a text of its
        // own.
        Assert.False(target.Find("Image").gameObject.activeSelf);
        Assert.Equal("2000", target.Find("txt_AimScore").GetComponent<Text>().text);
    }

    [Fact]
    public void StartPanelBuysChosenPropsNotOwnedWithinTheSilverAndStartsNotWithoutFiveHearts()
    {
        Saved();
        PersonSystem.SetLevels("1", 1);
        PersonSystem.SetLevels("2", 1);
        // SetMoney and SetProps add to the save: 3000 − 2450 = 550 silver, and the two BOOM and
        // two CHANGE are taken away.
        PersonSystem.SetMoney(Tags.YINBI, -2450);
        PersonSystem.SetProps(Prop.PropTypes.BOOM, -2);
        PersonSystem.SetProps(Prop.PropTypes.CHANGE, -2);
        StartGame();
        Transform panel = OpenLevel("3");
        GameObject boom = panel.Find("Props/BOOM").gameObject;
        GameObject change = panel.Find("Props/CHANGE").gameObject;

        // 550 silver, none owned: one 500 prop is chosen, a second one only once the first is
        // given back.
        Host.Click(boom);
        Assert.True(boom.transform.Find("Choosed").gameObject.activeSelf);
        // The refusal for CHANGE goes to the console, where Printed captures it, and CHANGE stays
        // unchosen.
        Assert.Contains("银币不足", Printed(() => Host.Click(change)));
        Assert.False(change.transform.Find("Choosed").gameObject.activeSelf);
        Host.Click(boom);
        // Giving BOOM back frees the 500 again, so CHANGE can be chosen.
        Host.Click(change);
        Assert.False(boom.transform.Find("Choosed").gameObject.activeSelf);
        Assert.True(change.transform.Find("Choosed").gameObject.activeSelf);

        // The start pays 500 silver and 5 hearts, and the level's prop bar has the prop bought.
        Host.Click(panel.Find("StartBtn").gameObject);
        Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level3", 100));
        Host.Frame();
        // 550 − 500 = 50 silver, because only the chosen, unowned CHANGE is paid for at the start.
        Assert.Equal(50, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal(25, Physicalpower.heartnum);
        UIPropItem[] bar = PropRow();
        // The prop bar is indexed by PropTypes. CHANGE shows the one bought, and BOOM, with none
        // owned, shows its buy button.
        Assert.Equal("1", bar[(int)Prop.PropTypes.CHANGE].txt_PropNums.text);
        Assert.True(bar[(int)Prop.PropTypes.BOOM].go_Buy.activeSelf);

        // Two owned and 100 silver: the prop is chosen for free and nothing is charged.
        PersonSystem.SetProps(Prop.PropTypes.BOOM, 2);
        // The save now holds two BOOM and 50 + 50 = 100 silver.
        PersonSystem.SetMoney(Tags.YINBI, 50);
        BackToMain();
        panel = OpenLevel("3");
        Host.Click(panel.Find("Props/BOOM").gameObject);
        Assert.True(panel.Find("Props/BOOM/Choosed").gameObject.activeSelf);
        Host.Click(panel.Find("StartBtn").gameObject);
        Host.Frame();
        Assert.Equal("level3", SceneManager.GetActiveScene().name);
        // Neither balance moves, since choosing an owned prop is free.
        Assert.Equal(100, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal(2, Owned(Prop.PropTypes.BOOM));

        // Four hearts: the add-power window opens, nothing is spent, the level does not load.
        Saved(hearts: 4);
        StartAgain();
        panel = OpenLevel("1");
        Host.Click(panel.Find("StartBtn").gameObject);
        Host.Frame();
        Assert.True(UIAddPower.Instance.go_Menu.activeSelf);
        Assert.Equal(4, Physicalpower.heartnum);
        // No start was recorded: Levelnum is 0 and the scene is still Main.
        Assert.Equal(0, PlayerPrefs.GetInt("Levelnum"));
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    // ---- ads ----

    [Fact]
    public void EverySixthStartShowsTheRemoveAdsCountdownThenTheAdWhoseCloseLoadsTheLevel()
    {
        StartGame();
        // Five starts each load the level directly and show no ad.
        for (int start = 1; start <= 5; start++)
        {
            Host.Click(OpenLevel("1").Find("StartBtn").gameObject);
            Host.Frame();
            Assert.Equal("level1", SceneManager.GetActiveScene().name);
            BackToMain();
        }
        Assert.Empty(TGSDK.ShownAds);

        Host.Click(OpenLevel("1").Find("StartBtn").gameObject);
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.True(UIRemoveAdsWindow.Instance.go_Menu.activeSelf);
        // The sixth start stays in Main and opens the remove-ads window with its count at 0.
        Assert.Equal("0", UIRemoveAdsWindow.Instance.txt_Time.text);
        // Tapping remove-ads prints a billing request that fails, and the window's count keeps
        // running.
        string billing = Printed(() => Tap("Canvas/UIRemoveAdsWindow/Menu/Btn_RemoveAds"));
        Assert.Contains("[billing] 移除广告", billing);
        Assert.Contains("Pay Fail", billing);
        Host.Frames(50);
        Assert.Equal("1", UIRemoveAdsWindow.Instance.txt_Time.text);
        Assert.Empty(TGSDK.ShownAds);

        // Within 100 frames one ad is shown and the level loads. Ads stay on in the save, and the
        // start counter is back at 0, so the cycle begins again.
        Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level1", 100));
        Assert.Single(TGSDK.ShownAds);
        Assert.True(PersonSystem.ifShowAds());
        Assert.Equal(0, DataCache.Instance.GameNums);
    }

    [Fact]
    public void PaidAdRemovalTurnsAdsOffInTheSave()
    {
        StartGame();
        // Five starts already counted.
        DataCache.Instance.GameNums = 5;
        Transform panel = OpenLevel("1");
        Host.Click(panel.Find("StartBtn").gameObject);
        Host.Frame();
        Assert.True(UIRemoveAdsWindow.Instance.go_Menu.activeSelf);

        // The billing success is delivered by SendMessage, by method name, to the Main Camera.
        GameObject.Find("Main Camera").SendMessage("PayForRemoveAdsSucceed", "");
        // Success turns ads off in the save at once. The window is hidden within 150 frames and no
        // ad is shown.
        Assert.False(PersonSystem.ifShowAds());
        Host.Frames(150);
        Assert.False(UIRemoveAdsWindow.Instance.go_Menu.activeSelf);
        Assert.Empty(TGSDK.ShownAds);

        // Without ads a start loads the level at once.
        Host.Click(panel.Find("StartBtn").gameObject);
        Host.Frame();
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        Assert.Empty(TGSDK.ShownAds);
    }

    // ---- store ----

    const string Goods = "Canvas/Main/Shopping/Menu/UIProps/Props/Content";
    const string Packs = "Canvas/Main/Shopping/Menu/UIPay/Content";
    const string Confirm = "Canvas/Main/Shopping/Menu/UIProps/Confirm";

    static Transform Good(string list, string id)
    {
        // Goods are found by the ID of their Prop component anywhere under the list; Single throws
        // unless exactly one matches.
        return GameObject.Find(list).GetComponentsInChildren<Prop>().Single(p => p.ID == id).transform;
    }

    static void Buy(string list, string id)
    {
        Host.Click(Good(list, id).Find("Buy_Btn").gameObject);
    }

    [Fact]
    public void StoreListsTheGoodsBuysWithSilverAndSendsPacksToBilling()
    {
        StartGame();
        Tap("Canvas/Main/Center/Btn_Store");
        Host.Frame();
        // The selected tab's label has font size 80 and the other has 60; switching to the pay tab
        // gives the pay label 80.
        Assert.Equal(80, UIStore.Instance.txt_Props.fontSize);
        Assert.Equal(60, UIStore.Instance.txt_Pay.fontSize);
        Transform goods = GameObject.Find(Goods).transform;
        Assert.Equal(3, goods.childCount);
        // The goods list is three pages of three goods.
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(3, goods.GetChild(i).Find("Props").childCount));
        Assert.Equal("x5", Good(Goods, "4").Find("Num/NumText").GetComponent<Text>().text);
        Assert.Equal("20", Good(Goods, "4").Find("Buy_Btn/BtnText").GetComponent<Text>().text);
        Assert.Equal(6, GameObject.Find(Packs).transform.childCount);

        Buy(Goods, "1");
        Assert.Equal("确认花费：500银币购买商品：x1炸弹", TextOf(Confirm + "/Content"));
        Tap(Confirm + "/Btn_OK");
        Assert.Null(GameObject.Find(Confirm));
        // The silver drops from 3000 to 2500 and BOOM rises from 2 to 3; the confirm panel is
        // destroyed.
        Assert.Equal(2500, PersonSystem.LoadMoney(Tags.YINBI));
        Assert.Equal(3, Owned(Prop.PropTypes.BOOM));
        Assert.Equal("2500", TextOf("Canvas/Main/Levels/Top/YinBi/Txt_Yinbi"));
        Assert.Equal("购买获得1炸弹", Host.Toasts.Last());

        Tap("Canvas/Main/Shopping/Menu/Btn_Pay");
        Assert.Equal(80, UIStore.Instance.txt_Pay.fontSize);
        // The pay tab replaces the goods list, which Find no longer reaches.
        Assert.Null(GameObject.Find(Goods));
        Assert.Equal("赠送12", Good(Packs, "102").Find("Img_Sale/Text").GetComponent<Text>().text);
        Buy(Packs, "102");
        Assert.True(UIBuyWindowInfo.Instance.go_Menu.activeSelf);
        Assert.Equal("确定花费12金币购买道具吗？", TextOf("Canvas/UIBuyWindow/Menu/Txt_Content"));
        Assert.Equal("120", TextOf("Canvas/UIBuyWindow/Menu/Txt_PropNums"));
        // Billing prints a failed payment, and the gold stays at 30.
        string billing = Printed(() => Tap("Canvas/UIBuyWindow/Menu/Btn_Pay"));
        Assert.Contains("[billing]", billing);
        Assert.Contains("Pay Fail", billing);
        Assert.Equal(30, PersonSystem.LoadMoney(Tags.JINBI));

        Tap("Canvas/UIBuyWindow/Menu/Btn_Close");
        Tap("Canvas/Main/Shopping/Menu/Btn_Props");
        Assert.NotNull(GameObject.Find(Goods));
        Tap("Canvas/Main/Shopping/Menu/Btn_Close");
        Assert.False(UIStore.Instance.go_Menu.activeSelf);
    }

    [Fact]
    public void ShortSilverOffersGoldAtAHundredthOfThePriceAndShortGoldIsRefused()
    {
        Saved();
        // 3000 − 2900 = 100 silver and 30 − 24 = 6 gold.
        PersonSystem.SetMoney(Tags.YINBI, -2900);
        PersonSystem.SetMoney(Tags.JINBI, -24);
        StartGame();
        Tap("Canvas/Main/Center/Btn_Store");
        Host.Frame();

        Buy(Goods, "1");
        Tap(Confirm + "/Btn_OK");
        // The 500-silver bomb is offered for 500 / 100 = 5 gold, and the first OK charges nothing.
        Assert.Equal("您的银币余额不足，是否选择花费：5金币购买？", TextOf(Confirm + "/Content"));
        Assert.Equal(100, PersonSystem.LoadMoney(Tags.YINBI));
        Tap(Confirm + "/Btn_OK");
        Assert.Null(GameObject.Find(Confirm));
        // 6 − 5 = 1 gold left, and BOOM rises from 2 to 3.
        Assert.Equal(1, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(3, Owned(Prop.PropTypes.BOOM));
        Assert.Equal("1", TextOf("Canvas/Main/Levels/Top/JinBi/Txt_Jinbi"));
        Assert.Equal("购买获得1炸弹", Host.Toasts.Last());

        Buy(Goods, "3");
        // Good 3 needs more gold than the 1 left, so the second OK refuses it with a toast and
        // CHANGE stays at 2.
        Tap(Confirm + "/Btn_OK");
        Tap(Confirm + "/Btn_OK");
        Assert.Null(GameObject.Find(Confirm));
        Assert.Equal("金币不足", Host.Toasts.Last());
        Assert.Equal(1, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(2, Owned(Prop.PropTypes.CHANGE));

        // A good of 30 silver, with 10: still a gold coin, not free.
        ChangeGameData("name=\"鲜果汁\" num=\"1\" price=\"500\" money=\"0\" />", "name=\"鲜果汁\" num=\"1\" price=\"30\" money=\"0\" />");
        // With 100 − 90 = 10 silver, the 30-silver good costs 30 / 100 = 0.3 gold, offered and
        // charged as 1, taking the gold from 1 to 0.
        PersonSystem.SetMoney(Tags.YINBI, -90);
        Buy(Goods, "7");
        Tap(Confirm + "/Btn_OK");
        Assert.Equal("您的银币余额不足，是否选择花费：1金币购买？", TextOf(Confirm + "/Content"));
        Tap(Confirm + "/Btn_OK");
        Assert.Equal(0, PersonSystem.LoadMoney(Tags.JINBI));
    }

    [Fact]
    public void APaidGoldPackIsCreditedWithItsExtra()
    {
        StartGame();
        Tap("Canvas/Main/Center/Btn_Store");
        Host.Frame();
        Tap("Canvas/Main/Shopping/Menu/Btn_Pay");
        Buy(Packs, "102");
        Tap("Canvas/UIBuyWindow/Menu/Btn_Pay");

        // A payment success, sent to the Main Camera by name, credits the pack's 120 gold plus its
        // extra 12 on top of 30.
        GameObject.Find("Main Camera").SendMessage("OnPay_Succeed", "");
        Assert.Equal(30 + 120 + 12, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.False(UIBuyWindowInfo.Instance.go_Menu.activeSelf);
        Assert.False(UIStore.Instance.go_Menu.activeSelf);
        // The top bar's gold label is updated one frame later.
        Host.Frame();
        Assert.Equal("162", TextOf("Canvas/Main/Levels/Top/JinBi/Txt_Jinbi"));
    }

    // ---- bag ----

    static Transform[] BagCells()
    {
        Transform content = GameObject.Find("Canvas/UIBag/Window/Menu/Scroll/Content").transform;
        // Only active cells count, so inactive children of the content are skipped.
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).Where(c => c.gameObject.activeSelf).ToArray();
    }

    /// <summary>Taps the prop in the bag's cell (in the save's order) and returns the tip's name.</summary>
    static string TapBagCell(int cell)
    {
        Host.Click(BagCells()[cell].Find("Prop").gameObject);
        return UIExplain.Instance.txt_Name.text;
    }

    [Fact]
    public void BagShowsOwnedPropsAndAFoodRestoresHearts()
    {
        Saved(hearts: 25);
        StartGame();
        Tap("Canvas/Main/Center/Btns/Btn_Bag");
        Host.Frame();

        // Six props in the save, two of them used up: nine cells, four shown.
        Transform[] cells = BagCells();
        Assert.Equal(9, cells.Length);
        // The first four cells hold the props still owned; the remaining cells have their prop
        // hidden.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false }, cells.Select(c => c.Find("Prop").gameObject.activeSelf));
        Assert.Equal(new[] { "2", "2", "2", "1" }, cells.Take(4).Select(c => c.Find("Prop/Txt_Nums").GetComponent<Text>().text));

        Assert.Equal("鲜果汁", TapBagCell(3));
        Assert.True(UIExplain.Instance.go_Menu.activeSelf);
        Assert.Equal("喝下后恢复5点体力", UIExplain.Instance.txt_Content.text);
        // Using the juice takes the hearts from 25 to 30, uses the last XPOWER and hides that
        // cell's prop.
        Host.Click(UIExplain.Instance.go_Btn_Use);
        Host.Frame();
        Assert.Equal(30, Physicalpower.heartnum);
        Assert.Equal("30", TextOf("Canvas/Main/Levels/Top/Power/Txt_Heart"));
        Assert.Equal(0, Owned(Prop.PropTypes.XPOWER));
        Assert.False(cells[3].Find("Prop").gameObject.activeSelf);
    }

    [Fact]
    public void FoodPowerStopsAtThirtyAFullBarRefusesItAndOtherPropsHaveNoUse()
    {
        Saved(hearts: 28);
        // Twenty-eight hearts, plus one XXXPOWER added, which shows in cell 5 of the save's order.
        PersonSystem.SetProps(Prop.PropTypes.XXXPOWER, 1);
        StartGame();
        Tap("Canvas/Main/Center/Btns/Btn_Bag");
        Host.Frame();

        Assert.Equal("炸弹", TapBagCell(0));
        // BOOM's tip has no use button.
        Assert.False(UIExplain.Instance.go_Btn_Use.activeSelf);

        Assert.Equal("水果大餐", TapBagCell(5));
        Assert.True(UIExplain.Instance.go_Btn_Use.activeSelf);
        // The feast stops at 30 rather than adding its full amount to 28, and it is spent.
        Host.Click(UIExplain.Instance.go_Btn_Use);
        Assert.Equal(30, Physicalpower.heartnum);
        Assert.Equal(0, Owned(Prop.PropTypes.XXXPOWER));

        Assert.Equal("鲜果汁", TapBagCell(3));
        // At 30 the juice is refused with a console message, and neither the hearts nor the XPOWER
        // count change.
        Assert.Contains("精力已满", Printed(() => Host.Click(UIExplain.Instance.go_Btn_Use)));
        Assert.Equal(30, Physicalpower.heartnum);
        Assert.Equal(1, Owned(Prop.PropTypes.XPOWER));
    }

    // ---- mail ----

    [Fact]
    public void MailListsFiveMailsAndReadingOneMarksItRead()
    {
        StartGame();
        Tap("Canvas/Main/Center/Btns/Btn_Email");

        UIEmailItem[] rows = GameObject.Find("Canvas/UIEmail/Menu/Scroll/Content").GetComponentsInChildren<UIEmailItem>();
        Assert.Equal(new[] { "这是个测试1", "这是个测试2", "这是个测试3", "这是个测试4", "这是个测试5" }, rows.Select(r => r.txt_Title.text));
        DateTime time;
        Assert.All(rows, r => Assert.True(DateTime.TryParse(r.txt_Time.text, out time)));
        Assert.All(rows, r => Assert.Equal(r.icons[0], r.img_Gift.sprite));
        // The IsRead marker is shown on all five rows, which the list test shows marks an unread
        // mail.
        Assert.All(rows, r => Assert.True(r.go_IsRead.activeSelf));

        // Tapping the second row opens the popup, and a frame later only that row's marker is
        // hidden.
        Host.Click(rows[1].gameObject);
        Assert.True(UIInfoWindowSimple.Instance.go_Menu.activeSelf);
        Host.Frame();
        Assert.Equal(new[] { true, false, true, true, true }, rows.Select(r => r.go_IsRead.activeSelf));
        // The popup is still up after 68 frames and gone after 78.
        Host.Frames(68);
        Assert.True(UIInfoWindowSimple.Instance.go_Menu.activeSelf);
        Host.Frames(10);
        Assert.False(UIInfoWindowSimple.Instance.go_Menu.activeSelf);
    }
}
