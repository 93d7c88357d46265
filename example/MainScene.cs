/*
 * Builds the menu scene in code and registers the prefabs its scripts load. BuildMain makes the
 * persistent objects and the camera with its pay bridge, then the overlay windows, then the level
 * picker and the store, and the menu script last. That order matters because the menu and store
 * reach into objects made earlier: the add-power window, the bag, the picker's coin labels and its
 * Btn_AddJinbi button. RegisterMainPrefabs pairs each path constant with a factory. The helpers at
 * the end build the repeated pieces: sliding panels, pooled list contents, clickable objects,
 * store items and icon arrays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Main scene (the menu: loading steps, level picker, stamina, store, bag, mails, tasks, add
/// power, settings, quit window) and the prefabs its scripts instantiate.
/// </summary>
public static partial class Scenes
{
    // Prefab paths (what the menu's fields point at in the editor).
    public const string LevelPagePrefab = "Prefabs/UI/LevelPage";
    /// <summary>
    /// Each path is both the key RegisterMainPrefabs registers a factory under and the path the
    /// builders pass to Resources.Load, so the two uses must stay equal.
    /// </summary>
    public const string LevelPrefab = "Prefabs/UI/Level";
    public const string LevelStartPrefab = "Prefabs/UI/LevelStart";
    public const string TargetPrefab = "Prefabs/UI/TargetIm";
    public const string StoreRowPrefab = "Prefabs/UI/StoreRow";
    public const string StorePropPrefab = "Prefabs/UI/StoreProp";
    public const string StorePayPrefab = "Prefabs/UI/StorePay";
    public const string BagItemPrefab = "Prefabs/UI/BagItem";
    public const string EmailItemPrefab = "Prefabs/UI/EmailItem";
    public const string TaskItemPrefab = "Prefabs/UI/TaskItem";
    public const string TaskRewardItemPrefab = "Prefabs/UI/TaskRewardItem";
    public const string AddPowerItemPrefab = "Prefabs/UI/AddPowerItem";

    /// <summary>
    /// Six prop icons in the order shared by the bag items and the buy window. The buy window
    /// appends JINBI as a seventh entry at index 6.
    /// </summary>
    static readonly string[] PropIconNames = { "BOOM", "ADDSTEPS", "CHANGE", "XPOWER", "XXPOWER", "XXXPOWER" };

    static void BuildMain()
    {
        BuildPersistent();

        Transform camera = Obj("Main Camera", null, "MainCamera");
        camera.gameObject.AddComponent<Camera>();
        UnityAndroidExchange exchange = camera.gameObject.AddComponent<UnityAndroidExchange>();
        // The goods bought with real money in Main are the gold packs.
        exchange.PayProp = camera.gameObject.AddComponent<Prop>();
        exchange.PayProp.Name = "金币";
        // The ad script is kept so the store's gold-for-an-ad button can be wired to it.
        YomobControl yomob = camera.gameObject.AddComponent<YomobControl>();
        Obj("ErrorDisplay", null).gameObject.AddComponent<ErrorDisplay>();

        Transform canvas = Ui("Canvas", null);
        Transform main = Ui("Main", canvas);
        Transform center = Ui("Center", main);
        Transform levelsPage = Ui("Levels", main);

        // The windows come before the picker and the store: BuildLevels needs addPower for its
        // add-power button, and the menu below needs the bag for its bag button.
        UIAddPower addPower = BuildAddPower(canvas);
        UIBag bag = BuildBag(canvas);
        BuildExplain(canvas);
        BuildEmail(canvas);
        BuildTask(canvas);
        BuildInfoWindows(canvas);
        BuildBuyWindow(canvas, exchange);
        BuildRemoveAds(canvas);
        BuildStopWindow(canvas);

        // The store comes after the picker, since its confirm window takes the picker's silver and
        // gold labels.
        LevelsControl levels = BuildLevels(levelsPage, addPower);
        UIStore store = BuildStore(main, levels, yomob);

        // The menu: mode buttons, the button strip, the settings and state panels, the overlays.
        startone menu = main.gameObject.AddComponent<startone>();
        // These buttons are built with a null handler; only their references go to the menu and
        // store scripts.
        menu.startbtn = Btn("Btn_Endless", center, null);
        menu.RobPointBtn = Btn("Btn_RobPoint", center, null);
        menu.LevelBtn = Btn("Btn_Levels", center, null);
        store.StoreBtn = Btn("Btn_Store", center, null);
        Transform strip = Ui("Btns", center);
        ShowBtsControl showBtns = strip.gameObject.AddComponent<ShowBtsControl>();
        showBtns.animator = strip.gameObject.AddComponent<Animator>();
        Host.Animate(showBtns.animator, "HideBtns");
        // The strip's toggle button is wired straight to ShowBtsControl, and its transform, not
        // the Button, is stored.
        showBtns.btn_ShowBtns = Btn("Btn_ShowBtns", strip, showBtns.ShowBtnsOnClick).transform;
        // The reminder mark is a child of that toggle button.
        menu.go_Img_Remind = Picture("Img_Remind", showBtns.btn_ShowBtns).gameObject;
        menu.EmailBtn = Btn("Btn_Email", strip, null);
        menu.TaskBtn = Btn("Btn_Task", strip, null);
        // The task count badge is a picture on the task button, with its number label inside it.
        menu.go_Img_TaskNums = Picture("Img_TaskNums", menu.TaskBtn.transform).gameObject;
        menu.Txt_TaskNums = Label("Txt_TaskNums", menu.go_Img_TaskNums.transform);
        Btn("Btn_Bag", strip, bag.Show);
        menu.soundone = Btn("Btn_Sound", strip, null);
        menu.state = Btn("Btn_State", strip, null);
        // Found by path under the level page, so it depends on BuildLevels naming Top, JinBi and
        // Btn_AddJinbi exactly. Transform.Find returns null for a renamed part, and GetComponent
        // on null then throws.
        menu.Btn_AddJinbi = levelsPage.Find("Top/JinBi/Btn_AddJinbi").GetComponent<Button>();

        // The settings panel slides in and out and starts hidden; its buttons are built with null
        // handlers.
        menu.soundoneim = SlidingPicture("SoundPanel", canvas);
        Hidden(menu.soundoneim.transform);
        menu.soundBtn = Btn("Btn_Sound", menu.soundoneim.transform, null);
        menu.NotSoundBtn = Btn("Btn_NotSound", menu.soundoneim.transform, null);
        menu.vedioBtn = Btn("Btn_Vedio", menu.soundoneim.transform, null);
        menu.NotVedioBtn = Btn("Btn_NotVedio", menu.soundoneim.transform, null);
        // Each on/off pair keeps the "on" button visible and hides the "not" button, so one of
        // each pair shows at start.
        menu.isSound = menu.soundBtn.gameObject;
        menu.isNotSound = Hidden(menu.NotSoundBtn.transform).gameObject;
        menu.isVedio = menu.vedioBtn.gameObject;
        menu.isNotVedio = Hidden(menu.NotVedioBtn.transform).gameObject;
        menu.tog_SoundOff = Ui("Tog_SoundOff", menu.soundoneim.transform).gameObject.AddComponent<Toggle>();
        menu.confirmBtn = Btn("Btn_Confirm", menu.soundoneim.transform, null);
        menu.quitBtn = Btn("Btn_Quit", menu.soundoneim.transform, null);
        menu.stateim = SlidingPicture("StatePanel", canvas);
        Hidden(menu.stateim.transform);
        menu.flapIm = Picture("FlapIm", canvas);
        Hidden(menu.flapIm.transform);
        // flapIm and flapim are two separate hidden pictures.
        menu.flapim = Picture("FlapImCensorship", canvas);
        Hidden(menu.flapim.transform);
        // Only its tag identifies the censorship image; no field keeps a reference to it.
        SlidingPicture("CensorshipImage", canvas).gameObject.tag = "CensorshipImage";

        // The loading steps over the menu: personal data, then the level pages.
        Transform loadingHolder = Ui("UILoading", canvas);
        UILoadingOneScene loading = loadingHolder.gameObject.AddComponent<UILoadingOneScene>();
        Transform loadingMenu = Ui("Menu", loadingHolder);
        loading.go_LoadingMenu = loadingMenu.gameObject;
        loading.slider_Progress = Ui("Slider", loadingMenu).gameObject.AddComponent<Slider>();
        loading.txt_ShowProgress = Label("Txt_Progress", loadingMenu);
        // The loading script's Content is the picker's scroll content, where the level pages are
        // placed.
        loading.Content = levels.PageItemParent;
    }

    /// <summary>The level picker: the top bar (coins, stars, stamina) and the paged level list.</summary>
    static LevelsControl BuildLevels(Transform page, UIAddPower addPower)
    {
        LevelsControl levels = page.gameObject.AddComponent<LevelsControl>();
        // Enabled by the menu's level button, once the page is shown.
        levels.enabled = false;
        // The page and level prefabs load by the paths RegisterMainPrefabs registers.
        levels.go_PageItemPrefab = Resources.Load<GameObject>(LevelPagePrefab);
        levels.go_LevelPrefab = Resources.Load<GameObject>(LevelPrefab);
        levels.Unlocked = Tex("Unlocked");
        levels.Locked = Tex("Locked");

        Transform top = Ui("Top", page);
        // The money and star fields hold the label's GameObject, not the Text; BuildStore reads
        // the Text back with GetComponent.
        levels.MoneyYinBiNums = Label("Txt_Yinbi", Ui("YinBi", top)).gameObject;
        Transform jinbi = Ui("JinBi", top);
        levels.MoneyJinBiNums = Label("Txt_Jinbi", jinbi).gameObject;
        // Built with a null handler; BuildMain later finds this button by path and gives it to the
        // menu script.
        Btn("Btn_AddJinbi", jinbi, null);
        levels.StarNumsText = Label("Txt_Stars", Ui("Stars", top)).gameObject;

        Transform power = Ui("Power", top);
        Physicalpower stamina = power.gameObject.AddComponent<Physicalpower>();
        stamina.heartT = Label("Txt_Heart", power);
        // The text as laid out; Physicalpower rewrites it only while hearts are refilling.
        stamina.heartT.text = "30";
        stamina.go_Menu = Ui("Time", power).gameObject;
        stamina.TimeText = Label("Txt_Time", stamina.go_Menu.transform);
        // This wiring to the add-power window's Onclick_Show is why BuildAddPower must run before
        // BuildLevels.
        Btn("Btn_AddPower", power, addPower.Onclick_Show);

        Transform view = Ui("ScrollView", page);
        ScrollRect scroll = view.gameObject.AddComponent<ScrollRect>();
        // The Content holder is cast to RectTransform for ScrollRect.content, and the same object
        // becomes PageItemParent below.
        scroll.content = (RectTransform)Ui("Content", view);
        UIPageIndicator indicator = view.gameObject.AddComponent<UIPageIndicator>();
        // The page indicator holds the ScrollPage on the same ScrollView and the page label.
        indicator.scrollPage = view.gameObject.AddComponent<ScrollPage>();
        indicator.txt_Page = Label("Txt_Page", view);
        levels.PageItemParent = scroll.content.gameObject;
        return levels;
    }

    /// <summary>The store: the props tab (silver and gold goods, confirm window, turn-to-gold
    /// window) and the pay tab (gold packs, gold for an ad).</summary>
    static UIStore BuildStore(Transform main, LevelsControl levels, YomobControl yomob)
    {
        Transform shopping = Ui("Shopping", main);
        UIStore store = shopping.gameObject.AddComponent<UIStore>();
        // The menu starts hidden and holds both tabs, UIProps and UIPay, with their tab buttons.
        Transform menu = Hidden(Ui("Menu", shopping));
        store.go_Menu = menu.gameObject;
        // The props tab and close buttons are built with null handlers; only the pay tab below is
        // wired here.
        store.PropsBtn = Btn("Btn_Props", menu, null);
        store.txt_Props = Label("Text", store.PropsBtn.transform);
        store.CloseStoreBtn = Btn("Btn_Close", menu, null);

        Transform uiProps = Ui("UIProps", menu);
        Transform goods = Ui("Props", uiProps);
        store.go_Props = goods.gameObject;
        ShowPropsUIControl goodsList = goods.gameObject.AddComponent<ShowPropsUIControl>();
        goodsList.StoreUI = goods.gameObject;
        // Goods are pooled under Content. PropPrefabThree is the StoreRow prefab and PropPrefab
        // the single StoreProp.
        goodsList.PropParent = Ui("Content", goods);
        goodsList.PropPrefabThree = Resources.Load<GameObject>(StoreRowPrefab);
        goodsList.PropPrefab = Resources.Load<GameObject>(StorePropPrefab);
        // Six icons in PropIconNames order, loaded with Tex, where the buy window and bag use
        // Blank.
        goodsList.Prop_Images = PropIconNames.Select(n => Tex("Props/" + n)).ToArray();
        goodsList.MoneyJinbi = Tex("Money/JinBi");
        goodsList.MoneyYinbi = Tex("Money/YinBi");

        Transform confirm = Hidden(Ui("Confirm", uiProps));
        PayEvent pay = confirm.gameObject.AddComponent<PayEvent>();
        pay.ShowUseJinbiInstead = Label("Content", confirm);
        // The confirm window holds the same Text objects the picker's top bar shows, which is why
        // BuildLevels must run first.
        pay.ShowJinBi = levels.MoneyJinBiNums.GetComponent<Text>();
        pay.ShowYinBi = levels.MoneyYinBiNums.GetComponent<Text>();
        Btn("Btn_OK", confirm, pay.OnClick);
        // The cancel buttons of both small windows are handed to the store with null handlers.
        store.CanclePayBtn1 = Btn("Btn_Cancle", confirm, null);

        Transform turnToJinbi = Hidden(Ui("TurnToJinBi", uiProps));
        store.TurnToJinbi = Btn("Btn_TurnToJinbi", turnToJinbi, null);
        store.CancleTurnToJinbiBtn = Btn("Btn_Cancle", turnToJinbi, null);

        Transform uiPay = Ui("UIPay", menu);
        // The pay tab: its button turns the store to the packs (UIStore.ShowPay).
        store.txt_Pay = Label("Text", Btn("Btn_Pay", menu, store.ShowPay).transform);
        ShowRMBUIControl packs = uiPay.gameObject.AddComponent<ShowRMBUIControl>();
        packs.PayUI = uiPay.gameObject;
        packs.PayParent = Ui("Content", uiPay);
        packs.PropPrefab = Resources.Load<GameObject>(StorePayPrefab);
        // Range(1, 6) yields 1 to 6, so there are six pack textures, Money/Pack1 to Money/Pack6,
        // with index 0 being Pack1.
        packs.RMB_Images = Enumerable.Range(1, 6).Select(i => Tex("Money/Pack" + i)).ToArray();
        packs.RMB = Tex("Money/RMB");
        // Gold for an ad goes to the ad script kept in BuildMain.
        Btn("Btn_GetJinbi", uiPay, yomob.Onclick_GetJinbi);
        return store;
    }

    static UIAddPower BuildAddPower(Transform canvas)
    {
        Transform holder = Ui("UIAddPower", canvas);
        UIAddPower window = holder.gameObject.AddComponent<UIAddPower>();
        window.dataManager = holder.gameObject.AddComponent<UIAddPowerDataManager>();
        window.operationManager = holder.gameObject.AddComponent<UIAddPowerOperationManager>();
        window.operationManager.dataManager = window.dataManager;
        // The shown window is tagged "AddPower" and starts hidden; its mask and menu are separate
        // sliding panels.
        Transform shown = Hidden(Ui("Window", holder, "AddPower"));
        window.go_Menu = shown.gameObject;
        window.Mask = SlidingPanel("Mask", shown).gameObject;
        Transform menu = SlidingPanel("Menu", shown);
        window.Menu = menu.gameObject;
        window.operationManager.Txt_Power = Label("Txt_Power", menu);
        // PooledList has already put a NewObjectPooler on the content, so GetComponent returns
        // that one. The pan can only be fetched this way after PooledList has run.
        UIAddPowersPan list = PooledList(menu, AddPowerItemPrefab).gameObject.AddComponent<UIAddPowersPan>();
        list.newObjectPooler = list.GetComponent<NewObjectPooler>();
        window.operationManager.uiAddPowersPan = list;
        Btn("Btn_Continue", menu, window.operationManager.Onclick_Continue);
        Btn("Btn_Close", menu, window.operationManager.Onclick_Close);
        return window;
    }

    static UIBag BuildBag(Transform canvas)
    {
        Transform holder = Ui("UIBag", canvas);
        UIBag bag = holder.gameObject.AddComponent<UIBag>();
        bag.dataManager = holder.gameObject.AddComponent<UIBagDataManager>();
        Transform shown = Hidden(Ui("Window", holder));
        bag.go_Menu = shown.gameObject;
        Transform menu = Ui("Menu", shown);
        bag.Menu = menu.gameObject;
        // The bag menu's animator plays "BagAnimOne" first and "BagAnimTwo" on the "PutAway"
        // trigger.
        Host.Animate(menu.gameObject.AddComponent<Animator>(), "BagAnimOne", "PutAway", "BagAnimTwo");
        // Unlike the other windows, the bag's operation manager sits on the menu, not on the
        // holder.
        bag.operationManager = menu.gameObject.AddComponent<UIBagOperationManager>();
        bag.operationManager.dataManager = bag.dataManager;
        UIBagsPan list = PooledList(menu, BagItemPrefab).gameObject.AddComponent<UIBagsPan>();
        list.newObjectPooler = list.GetComponent<NewObjectPooler>();
        bag.operationManager.uiBagsPan = list;
        Btn("Btn_Close", menu, bag.operationManager.Onclick_Close);
        return bag;
    }

    /// <summary>The prop tip of the bag; taps on it are told apart by the "ExplainWindows" tag.</summary>
    static void BuildExplain(Transform canvas)
    {
        Transform holder = Ui("UIExplainWindow", canvas);
        UIExplain explain = holder.gameObject.AddComponent<UIExplain>();
        Transform menu = Hidden(Ui("Menu", holder, "ExplainWindows"));
        explain.go_Menu = menu.gameObject;
        explain.txt_Name = Label("Txt_Name", menu);
        explain.txt_Content = Label("Txt_Content", menu);
        explain.go_Btn_Use = Btn("Btn_Use", menu, explain.OnClick_UseProps).gameObject;
        // The use button carries the same tag as the menu, so taps on it count as taps on the tip.
        explain.go_Btn_Use.tag = "ExplainWindows";
    }

    static void BuildEmail(Transform canvas)
    {
        Transform holder = Ui("UIEmail", canvas);
        UIEmail mail = holder.gameObject.AddComponent<UIEmail>();
        mail.dataManager = holder.gameObject.AddComponent<UIEmailDataManager>();
        mail.operationManager = holder.gameObject.AddComponent<UIEmailOperationManager>();
        mail.operationManager.dataManager = mail.dataManager;
        Transform menu = Hidden(Ui("Menu", holder));
        mail.go_Menu = menu.gameObject;
        UIEmailsPan list = PooledList(menu, EmailItemPrefab).gameObject.AddComponent<UIEmailsPan>();
        list.newObjectPooler = list.GetComponent<NewObjectPooler>();
        // The list's content is the pooled Content itself, and the GridLayoutGroup on it lays out
        // the rows.
        list.content = (RectTransform)list.transform;
        list.gridLayoutGroup = list.gameObject.AddComponent<GridLayoutGroup>();
        mail.operationManager.uiEmailsPan = list;
        Btn("Btn_Close", menu, mail.operationManager.OnBtnCloseClick);
    }

    static void BuildTask(Transform canvas)
    {
        Transform holder = Ui("UITask", canvas);
        UITask task = holder.gameObject.AddComponent<UITask>();
        task.dataManager = holder.gameObject.AddComponent<UITaskDataManager>();
        task.operationManager = holder.gameObject.AddComponent<UITaskOperationManager>();
        task.operationManager.dataManager = task.dataManager;
        // The task menu is a sliding picture that starts hidden.
        Transform menu = Hidden(SlidingPicture("Menu", holder).transform);
        task.go_Menu = menu.gameObject;
        UITasksPan list = PooledList(menu, TaskItemPrefab).gameObject.AddComponent<UITasksPan>();
        list.newObjectPooler = list.GetComponent<NewObjectPooler>();
        list.content = (RectTransform)list.transform;
        list.gridLayoutGroup = list.gameObject.AddComponent<GridLayoutGroup>();
        task.operationManager.uiTasksPan = list;
        Btn("Btn_Close", menu, task.operationManager.OnBtnCloseClick);
    }

    /// <summary>The mail's short notice and the task reward window.</summary>
    static void BuildInfoWindows(Transform canvas)
    {
        Transform simpleHolder = Ui("UIInfoWindowSimple", canvas);
        UIInfoWindowSimple simple = simpleHolder.gameObject.AddComponent<UIInfoWindowSimple>();
        // The simple notice gets only its hidden menu here, with no text or buttons.
        simple.go_Menu = Hidden(Ui("Menu", simpleHolder)).gameObject;

        Transform holder = Ui("UIInfoWindow", canvas);
        UIInfoWindow info = holder.gameObject.AddComponent<UIInfoWindow>();
        info.dataManager = holder.gameObject.AddComponent<UIInfoWindowDataManager>();
        info.operationManager = holder.gameObject.AddComponent<UIInfoWindowOperationManager>();
        info.operationManager.dataManager = info.dataManager;
        Transform menu = Hidden(Ui("Menu", holder));
        info.go_Menu = menu.gameObject;
        info.operationManager.txt_Info = Label("Txt_Info", menu);
        info.operationManager.btn_OK = Btn("Btn_OK", menu, null);
        Btn("Btn_Close", menu, info.operationManager.OnBtnCloseClick);
        // The reward list is a hidden pooled list of TaskRewardItem rows inside the info window.
        Transform rewards = Hidden(PooledList(menu, TaskRewardItemPrefab));
        info.operationManager.taskrewardsPan = rewards.gameObject.AddComponent<UIInfoWindowTaskRewardsPan>();
        info.operationManager.taskrewardsPan.newObjectPooler = rewards.GetComponent<NewObjectPooler>();
    }

    /// <summary>The buy window: in Main it sells for real money, through the phone's billing.</summary>
    static void BuildBuyWindow(Transform canvas, UnityAndroidExchange exchange)
    {
        Transform holder = Ui("UIBuyWindow", canvas);
        UIBuyWindowInfo buy = holder.gameObject.AddComponent<UIBuyWindowInfo>();
        buy.dataManager = holder.gameObject.AddComponent<UIBuyWindowInfoDataManager>();
        buy.operationManager = holder.gameObject.AddComponent<UIBuyWindowInfoOperationManager>();
        buy.operationManager.dataManager = buy.dataManager;
        Transform menu = Hidden(Ui("Menu", holder));
        buy.go_Menu = menu.gameObject;
        buy.operationManager.txt_Content = Label("Txt_Content", menu);
        buy.operationManager.img_Prop = Picture("Img_Prop", menu);
        buy.operationManager.txt_PropNums = Label("Txt_PropNums", menu);
        // Seven icons: the six of PropIconNames, then JINBI at index 6.
        buy.operationManager.icons = Icons("Props/", PropIconNames.Concat(new[] { "JINBI" }).ToArray());
        // Pay goes straight to the Android exchange, not to the operation manager.
        Btn("Btn_Pay", menu, exchange.OnClick_Pay);
        Btn("Btn_Close", menu, buy.operationManager.OnClick_Close);
    }

    static void BuildRemoveAds(Transform canvas)
    {
        Transform holder = Ui("UIRemoveAdsWindow", canvas);
        UIRemoveAdsWindow ads = holder.gameObject.AddComponent<UIRemoveAdsWindow>();
        Transform menu = Hidden(Ui("Menu", holder));
        ads.go_Menu = menu.gameObject;
        ads.txt_Time = Label("Txt_Time", menu);
        Btn("Btn_RemoveAds", menu, ads.Onclick_PayForRemoveAds);
    }

    /// <summary>The back key's window: quit the game or stay.</summary>
    static void BuildStopWindow(Transform canvas)
    {
        Transform holder = Ui("UIMainStopWindow", canvas);
        UIMainStopWindow stop = holder.gameObject.AddComponent<UIMainStopWindow>();
        Transform shown = Hidden(Ui("Window", holder));
        stop.go_GameObject = shown.gameObject;
        stop.go_Mask = SlidingPanel("Mask", shown).gameObject;
        Transform menu = SlidingPanel("Menu", shown);
        stop.go_Menu = menu.gameObject;
        Btn("Btn_Quit", menu, stop.OnClick_Quit);
        Btn("Btn_Cancel", menu, stop.Hide);
    }

    static void RegisterMainPrefabs()
    {
        Host.AddPrefab(LevelPagePrefab, () =>
        {
            Transform page = Ui("LevelPage", null);
            ((RectTransform)page).sizeDelta = new Vector2(100, 100);   // LevelsControl spaces a page's levels by its size
            Ui("Panel", page);
            return page.gameObject;
        });

        // AddPrefab's return value is kept because the Level factory hands it to LevelEvent, so
        // this registration must stay before that one.
        GameObject target = Host.AddPrefab(TargetPrefab, () =>
        {
            Transform icon = Ui("TargetIm", null);
            icon.gameObject.AddComponent<Image>();
            Label("Text", Picture("Image", icon).transform);
            Hidden(Label("txt_AimScore", icon).transform);
            return icon.gameObject;
        });

        // Kept for LevelEvent.LevelUI, so this registration must also stay before the Level one.
        GameObject start = Host.AddPrefab(LevelStartPrefab, () =>
        {
            Transform panel = Ui("LevelStart", null);
            Label("Text", Ui("Tittle", panel));
            Label("NumberScoreText", panel);
            Transform props = Ui("Props", panel);
            // Three start props with IDs "0", "1" and "2" and prices 500, 600 and 500; each object
            // is named after its PropType.
            StartProp(props, "0", Prop.PropTypes.BOOM, "炸弹", 500);
            StartProp(props, "1", Prop.PropTypes.ADDSTEPS, "加五步", 600);
            StartProp(props, "2", Prop.PropTypes.CHANGE, "变色果", 500);
            Transform startBtn = Ui("StartBtn", panel);
            StartLevelEvent startEvent = startBtn.gameObject.AddComponent<StartLevelEvent>();
            // StartBtn is a plain holder, so Clickable gives it the Image a button needs.
            Clickable(startBtn, startEvent.OnClick);
            Btn("Btn_Close", panel, startEvent.Onclick_BacktoMenu);
            return panel.gameObject;
        });

        Host.AddPrefab(LevelPrefab, () =>
        {
            Transform level = Ui("Level", null);
            LevelEvent levelEvent = level.gameObject.AddComponent<LevelEvent>();
            // LevelUI and TargetPrefab are the objects AddPrefab returned above, not
            // Resources.Load results.
            levelEvent.LevelUI = start;
            levelEvent.TargetPrefab = target;
            // Indexed by fruit: ORANGE, PINK, PURPLE, RED, TURQUOISE, GREEN, AIM, AIMSCORE.
            levelEvent.Target_Images = new[] { "ORANGE", "PINK", "PURPLE", "RED", "TURQUOISE", "GREEN", "AIM", "AIMSCORE" }
                .Select(n => Tex("Targets/" + n)).ToList();
            Clickable(level, levelEvent.OnClick);
            Animator flash = level.gameObject.AddComponent<Animator>();
            // Idles on "LevelIdle"; the "Left" and "Right" triggers play the two flash clips.
            Host.Animate(flash, "LevelIdle", "Left", "LevelLeftFlash", "Right", "LevelRightFlash");
            // The flash clips end with an event that lets the picker flash the levels again.
            Host.AnimationEvent(flash, "LevelLeftFlash", "CanPlayTurnPageAnim");
            Host.AnimationEvent(flash, "LevelRightFlash", "CanPlayTurnPageAnim");
            Label("LevelName", level);
            Picture("LevelImage", level);
            Transform stars = Ui("ShowStars", level);
            Transform empty = Ui("DisShowStars", level);
            // Both holders get three stars named Star0 to Star2, so each name appears twice in a
            // level item.
            for (int i = 0; i < 3; i++)
            {
                Picture("Star" + i, stars);
                Picture("Star" + i, empty);
            }
            return level.gameObject;
        });

        Host.AddPrefab(StoreRowPrefab, () =>
        {
            Transform row = Ui("StoreRow", null);
            Ui("Props", row);
            return row.gameObject;
        });
        // StorePay is StoreItem plus a sale badge with a label.
        Host.AddPrefab(StorePropPrefab, () => StoreItem("StoreProp").gameObject);
        Host.AddPrefab(StorePayPrefab, () =>
        {
            Transform item = StoreItem("StorePay");
            Label("Text", Picture("Img_Sale", item).transform);
            return item.gameObject;
        });

        Host.AddPrefab(BagItemPrefab, () =>
        {
            Transform slot = Ui("BagItem", null);
            UIBagItem item = slot.gameObject.AddComponent<UIBagItem>();
            Transform prop = Ui("Prop", slot);
            item.go_Prop = prop.gameObject;
            item.img_Icon = Picture("Img_Icon", prop);
            item.txt_Nums = Label("Txt_Nums", prop);
            // Six icons in PropIconNames order.
            item.sprite_icons = Icons("Props/", PropIconNames);
            // The operation manager goes on the Prop child, not on the slot.
            item.itemOperationManager = prop.gameObject.AddComponent<UIBagItemOperationManager>();
            return slot.gameObject;
        });

        Host.AddPrefab(EmailItemPrefab, () =>
        {
            Transform row = Ui("EmailItem", null);
            UIEmailItem item = row.gameObject.AddComponent<UIEmailItem>();
            // A tap anywhere on the row calls OnBtnReadClick.
            Clickable(row, item.OnBtnReadClick);
            item.txt_Title = Label("Txt_Title", row);
            item.txt_Time = Label("Txt_Time", row);
            item.go_IsRead = Picture("Img_IsRead", row).gameObject;
            item.img_Gift = Picture("Img_Gift", row);
            item.icons = Icons("Props/", "BOOM", "ADDSTEPS", "CHANGE");
            return row.gameObject;
        });

        GameObject reward = Host.AddPrefab(TaskRewardItemPrefab, () =>
        {
            Transform icon = Ui("TaskRewardItem", null);
            UITaskRewardItem item = icon.gameObject.AddComponent<UITaskRewardItem>();
            item.img_Icon = icon.gameObject.AddComponent<Image>();
            item.txt_Count = Label("Txt_Count", icon);
            item.propIcons = Icons("Props/", "BOOM", "ADDSTEPS", "CHANGE");
            // Here money icons run JinBi then YinBi, while the add-power item uses YinBi, JinBi,
            // RMB, so the same index means different coins in the two.
            item.moneyIcons = Icons("Money/", "JinBi", "YinBi");
            return icon.gameObject;
        });

        Host.AddPrefab(TaskItemPrefab, () =>
        {
            Transform row = Ui("TaskItem", null);
            UITaskItem item = row.gameObject.AddComponent<UITaskItem>();
            item.img_Icon = Picture("Img_Icon", row);
            item.txt_Name = Label("Txt_Name", row);
            item.txt_Info = Label("Txt_Info", row);
            // By task type: normal, star, level, long-time.
            item.icons = Icons("Tasks/", "Normal", "Star", "Level", "LongTime");
            item.go_Btn_Reward = Btn("Btn_Reward", row, item.OnBtnReward).gameObject;
            item.go_Img_isGet = Picture("Img_IsGet", row).gameObject;
            item.go_Img_NotFinished = Picture("Img_NotFinished", row).gameObject;
            Transform progress = Ui("Progress", row);
            // gos_Txt_Progress holds a single object, the Progress holder.
            item.gos_Txt_Progress = new[] { progress.gameObject };
            item.txt_Now = Label("Txt_Now", progress);
            item.txt_Aim = Label("Txt_Aim", progress);
            Transform rewards = Ui("Rewards", row);
            item.rewardsPan = rewards.gameObject.AddComponent<UITaskRewardsPan>();
            item.rewardsPan.newObjectPooler = rewards.gameObject.AddComponent<NewObjectPooler>();
            // Reward rows come from the object AddPrefab returned for TaskRewardItem, so that
            // registration must stay before this one.
            item.rewardsPan.newObjectPooler.pooledObject = reward;
            return row.gameObject;
        });

        Host.AddPrefab(AddPowerItemPrefab, () =>
        {
            Transform row = Ui("AddPowerItem", null);
            UIAddPowersPanItem item = row.gameObject.AddComponent<UIAddPowersPanItem>();
            item.img_Prop = Picture("Img_Prop", row);
            item.icons = Icons("Props/", "XPOWER", "XXPOWER", "XXXPOWER");
            item.go_num = Ui("Num", row).gameObject;
            item.txt_Num = Label("Txt_Num", item.go_num.transform);
            Button buy = Btn("Btn_Buy", row, item.Onclick_Buy);
            item.go_btn_buy = buy.gameObject;
            item.img_iconMoney = Picture("Img_Money", buy.transform);
            item.icons_Money = Icons("Money/", "YinBi", "JinBi", "RMB");
            item.txt_Price = Label("Txt_Price", buy.transform);
            // Buy and Use are separate buttons on each row, and both call into the item script.
            item.go_btn_use = Btn("Btn_Use", row, item.Onclick_Use).gameObject;
            return row.gameObject;
        });
    }

    // ---- the menu's building blocks ----

    /// <summary>A prop of the level start panel, chosen or not by a tap.</summary>
    static void StartProp(Transform props, string id, Prop.PropTypes type, string name, float price)
    {
        // Named after the prop type, e.g. "BOOM"; the ID string, display name and price are set on
        // the Prop component.
        Transform t = Ui(type.ToString(), props);
        Prop prop = t.gameObject.AddComponent<Prop>();
        prop.ID = id;
        prop.PropType = type;
        prop.Name = name;
        prop.Price = price;
        Clickable(t, prop.OnClick);
        // The "Choosed" mark is a child picture and starts hidden.
        Hidden(Picture("Choosed", t).transform);
    }

    /// <summary>A store good: its Prop data and a buy button that opens the confirm window.</summary>
    static Transform StoreItem(string name)
    {
        Transform item = Ui(name, null);
        // The Prop component gets no data here.
        item.gameObject.AddComponent<Prop>();
        PayBtnEvent pay = item.gameObject.AddComponent<PayBtnEvent>();
        Button buy = Btn("Buy_Btn", item, pay.OnClick);
        Picture("BtnImage", buy.transform);
        Label("BtnText", buy.transform);
        Picture("Prop_Image", item);
        Label("NumText", Ui("Num", item));
        return item;
    }

    /// <summary>A button on an object that already holds the handler's script.</summary>
    static void Clickable(Transform t, UnityAction onClick)
    {
        // Adds an Image only when none is present: the Button needs a graphic to take taps, and a
        // second Image cannot go on the same object.
        if (t.GetComponent<Image>() == null) t.gameObject.AddComponent<Image>();
        Host.Wire(t.gameObject.AddComponent<Button>().onClick, onClick);
    }

    /// <summary>A window part that slides away on "Up" (UpAnimScr) and is gone after "ImUpMove".</summary>
    static Transform SlidingPanel(string name, Transform parent)
    {
        Transform t = SlidingPicture(name, parent).transform;
        // UpAnimScr gets the Animator that SlidingPicture added, so this must follow that call.
        t.gameObject.AddComponent<UpAnimScr>().anim = t.GetComponent<Animator>();
        return t;
    }

    /// <summary>An image whose animator slides it in and, on "Up", out ("ImUpMove").</summary>
    static Image SlidingPicture(string name, Transform parent)
    {
        Image image = Picture(name, parent);
        Host.Animate(image.gameObject.AddComponent<Animator>(), "ImDownMove", "Up", "ImUpMove");
        return image;
    }

    /// <summary>The content of a list window, its rows pooled from the prefab at rowPrefab.</summary>
    static Transform PooledList(Transform window, string rowPrefab)
    {
        // Content sits under a Scroll holder in the window. Callers add their pan script to the
        // returned content and fetch this pooler from it.
        Transform content = Ui("Content", Ui("Scroll", window));
        content.gameObject.AddComponent<NewObjectPooler>().pooledObject = Resources.Load<GameObject>(rowPrefab);
        return content;
    }

    static Sprite[] Icons(string folder, params string[] names)
    {
        // The returned sprites keep the order of names, so index i is the sprite for names[i].
        return names.Select(n => Blank(folder + n)).ToArray();
    }
}
