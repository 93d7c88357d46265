/*
 * Builds the level scene's objects in code and registers factories for the prefabs its scripts
 * load. BuildLevel makes the camera, the walls, the centre and the game manager with its ball and
 * map scripts. It then makes the launcher with its preview queue and around balls, and a canvas
 * whose windows each come from one BuildLevel helper wired to its data and operation managers. The
 * centre and every ball prefab get their colliders and six named neighbour points from BallParts,
 * which fixes their order. BuildLevel and its helpers load the ball, aim, prop, target and bubble
 * prefabs by the paths RegisterLevelPrefabs registers with Host.AddPrefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scenes (level1…level30, Game_Endless, Game_RobPoint) and the prefabs their scripts load
/// or instantiate: the balls (cluster, launch, preview, around), the aim and prop rows, the
/// next-level target icon and the oven's small bubble.
/// </summary>
public static partial class Scenes
{
    // Ball colliders: the solid one smaller than the trigger, so a fired ball that bounces off a
    // cluster ball still overlaps its trigger and leaves it one frame later, beside the free slot.
    const float BallSolidRadius = 0.13f;
    const float BallTriggerRadius = 0.15f;
    // Walls: circles this large whose edge lies along the wall; over the screen they are straight.
    const float WallCircleRadius = 1000f;

    /// <summary>
    /// Sprite order for Ball.BallTypes: BallParts loads Fruits/&lt;name&gt; at the same index, and
    /// index 0 (ORANGE) is the sprite a new ball's renderer starts with. The AimItem prefab reuses
    /// the first six names for its Aims/ icons.
    /// </summary>
    static readonly string[] BallFruitNames = { "ORANGE", "PINK", "PURPLE", "RED", "GREEN", "TURQUOISE", "BOOM", "CHANGE", "AIM" };

    // The six neighbour points of a ball, one spacing away along the lattice MapControl lays out
    // (corners at 0°, 60°… from straight up); opposite names are paired as BallControl.isCover pairs them.
    static readonly string[] BallTriggerNames = { "right", "right_top", "left_top", "left", "left_middle", "right_middle" };
    /// <summary>
    /// Index i pairs this angle with BallTriggerNames[i]. BallParts reads the angles in degrees
    /// counterclockwise from +x, so 90 puts "right_top" straight above the ball and 270 puts
    /// "left_middle" straight below it.
    /// </summary>
    static readonly float[] BallTriggerAngles = { 30f, 90f, 150f, 210f, 270f, 330f };

    /// <summary>
    /// Builds one level's scene; level only decides whether the guide is built. Objects are made in
    /// dependency order: the camera before the preview queue that keeps it, the centre before the
    /// map and the around-ball points that read it, and the canvas before every window placed on
    /// it.
    /// </summary>
    static void BuildLevel(int level)
    {
        // ---- camera and walls ----
        Transform cam = Obj("Main Camera", null, "MainCamera");
        // Placed 10 units back on z so the sprites at z = 0 lie in front of the camera, which
        // looks along +z.
        cam.position = new Vector3(0, 0, -10);
        Camera camera = cam.gameObject.AddComponent<Camera>();
        cam.gameObject.AddComponent<CameraControl>();
        // The pay bridge and the Prop it pays for both sit on the camera, and PayProp points at
        // that same component.
        UnityAndroidExchange exchange = cam.gameObject.AddComponent<UnityAndroidExchange>();
        exchange.PayProp = cam.gameObject.AddComponent<Prop>();

        Transform walls = Obj("Walls", null);
        WallControl wallControl = walls.gameObject.AddComponent<WallControl>();
        // Each side wall is an empty holder whose solid circle sits 1000 units out on its far
        // side, so the circle's edge passes through the holder's origin. For the left wall, the
        // circle spans local x from -2000 to 0.
        wallControl.LeftWall = LevelWall("LeftWall", walls, new Vector3(-WallCircleRadius, 0, 0));
        wallControl.RightWall = LevelWall("RightWall", walls, new Vector3(WallCircleRadius, 0, 0));
        wallControl.go_TopWall = LevelWall("TopWall", walls, new Vector3(0, WallCircleRadius, 0));
        // The bottom edge, level with the launcher: a missed ball is handed back there
        // (Destroyball); a cluster ball grown down to it ends the level. Its body lets it notice
        // the cluster's resting balls.
        Transform bottom = Obj("BottomWall", walls, "Destroyball");
        // The trigger circle's centre is 1000 below its top edge, so that edge lies at y = -4.4 −
        // 1000 + 1000 = -4.4, the launcher's height.
        bottom.position = new Vector3(0, -4.4f - WallCircleRadius, 0);
        bottom.gameObject.AddComponent<TriggerWall>();
        CircleCollider(bottom.gameObject, WallCircleRadius, true);
        // Unity reports 2D trigger contacts only when one side has a Rigidbody2D. Gravity is
        // zeroed so this body does not fall away.
        bottom.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;

        // ---- the board ----
        Transform center = Obj("Center", null, "Center");
        center.position = new Vector3(0, Tags.CENTER_POSITION_Y, 0);
        // With the "Center_" prefix the centre's points are named "Center_right",
        // "Center_left_top" and so on, apart from the unprefixed names on the ball prefabs.
        BallParts(center.gameObject, "Center_");
        Animator rolling = center.gameObject.AddComponent<Animator>();
        Host.Animate(rolling, "CenterRollingAnimation");
        // CenterControl is given the same Animator that was just set up with the rolling clip.
        center.gameObject.AddComponent<CenterControl>().ani_Center = rolling;

        Transform manager = Obj("GameManager", null);
        GameManager gameManager = manager.gameObject.AddComponent<GameManager>();
        BallControl ballControl = manager.gameObject.AddComponent<BallControl>();
        // Loaded by the same path RegisterLevelPrefabs registers the cluster ball under.
        ballControl.BALL = Resources.Load<GameObject>(Tags.BALL_PREFAB);
        MapControl map = manager.gameObject.AddComponent<MapControl>();
        // The map's centre array has one element, this centre.
        map.center = new[] { center.gameObject };

        // The preview queue updates before the bow, so it sees the moment the bow has no ball.
        Transform next = Obj("NextBalls", null);
        // One ball diameter above the launcher at y = -4.4.
        next.position = new Vector3(0, -4.4f + Ball.DIAMETER, 0);
        nextimage queue = next.gameObject.AddComponent<nextimage>();
        queue.LAUNCHBALL = Resources.Load<GameObject>("Prefabs/Level/NextBall");
        // Both arrays are sized by Tags.PREPARED_LAUNCHBALLS, so there is one slot transform per
        // prepared ball.
        queue.launchballs = new GameObject[Tags.PREPARED_LAUNCHBALLS];
        queue.theCamera = camera;
        queue.go_NextBalls = new Transform[Tags.PREPARED_LAUNCHBALLS];
        for (int i = 0; i < queue.go_NextBalls.Length; i++)
        {
            queue.go_NextBalls[i] = Obj("Slot" + i, next);
            // Slots step 0.5 right from x = -2.1 in the queue's local space: slot 0 at -2.1, slot
            // 1 at -1.6, slot 2 at -1.1.
            queue.go_NextBalls[i].localPosition = new Vector3(-2.1f + 0.5f * i, 0, 0);
        }

        Transform launch = Obj(Tags.LAUNCH, null);
        launch.position = new Vector3(0, -4.4f, 0);
        // One launch-ball prefab is loaded and handed to both LaunchControl and the Bow.
        GameObject launchBall = Resources.Load<GameObject>("Prefabs/Level/LaunchBall");
        LaunchControl launchControl = launch.gameObject.AddComponent<LaunchControl>();
        launchControl.LAUNCHBALL = launchBall;
        launchControl.AimLine = Obj("AimLine", launch).gameObject.AddComponent<LineRenderer>();
        Bow bow = launch.gameObject.AddComponent<Bow>();
        bow.kong = Obj("kong", launch).gameObject;
        bow.lunch = launchBall;

        Transform around = Obj("AroundLaunchBalls", null);
        AroundLaunchBalls aroundBalls = around.gameObject.AddComponent<AroundLaunchBalls>();
        aroundBalls.LaunchPrefab = Resources.Load<GameObject>("Prefabs/Level/AroundBall");
        // Eight spawn points 45° apart on a circle of radius 2.3 around the centre. Point i sits
        // at angle i·π/4 from +x, so Pos0 is 2.3 to the right of the centre and Pos2 is 2.3 above
        // it.
        aroundBalls.Pos_AroundLaunchBalls = new Transform[8];
        for (int i = 0; i < aroundBalls.Pos_AroundLaunchBalls.Length; i++)
        {
            float a = i * Mathf.PI / 4;
            aroundBalls.Pos_AroundLaunchBalls[i] = Obj("Pos" + i, around);
            aroundBalls.Pos_AroundLaunchBalls[i].position = center.position + new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * 2.3f;
        }

        // ---- the screen ----
        Transform canvas = Ui("Canvas", null);
        ((RectTransform)canvas).sizeDelta = new Vector2(Screen.width, Screen.height);
        Transform top = Ui("Top", canvas);
        gameManager.txt_LevelInfo = Label("Txt_Level", top);
        gameManager.txt_Steps = Label("Txt_Steps", top);
        ballControl.scoretext = Label("Txt_Score", top);
        Btn("Btn_Stop", top, gameManager.ShowUIStopWindow);
        // Built with a null handler; the quit script is given the button itself.
        Button back = Btn("Btn_Return", top, null);
        back.gameObject.AddComponent<quit>().returnkey = back;

        Transform oven = Ui("Oven", canvas);
        oven.gameObject.AddComponent<Image>().sprite = Blank("Oven");
        oven.gameObject.AddComponent<Launch>();
        // As in the other Host.Animate calls here, the first name is the starting clip and the
        // rest come in trigger and clip pairs, so the "BtnAnimation" trigger plays the clip of
        // that name.
        Host.Animate(oven.gameObject.AddComponent<Animator>(), "Idle", "BtnAnimation", "BtnAnimation");
        BtnAnimScr bubbles = oven.gameObject.AddComponent<BtnAnimScr>();
        // The big bubble is a hidden child picture of the oven, while the small bubble is a prefab
        // kept for the script.
        bubbles.HubbleBubbleIm = Hidden(Picture("Bubble", oven).transform).gameObject;
        bubbles.SmallHubbleBubbleIm = Resources.Load<GameObject>("Prefabs/Level/SmallBubble");

        // Tagged "UILaunch" like the launch holes in the guide panels, so both kinds of area share
        // one tag.
        Transform touch = Ui(Tags.TOUCHAREA, canvas, "UILaunch");
        // An empty Image gives the area a graphic, which Unity's UI raycaster needs before pointer
        // events reach the touch script.
        touch.gameObject.AddComponent<Image>();
        UITouchToLaunch touchToLaunch = touch.gameObject.AddComponent<UITouchToLaunch>();

        // Each window becomes a later sibling under the canvas than the ones before it, and Unity
        // draws later siblings on top. This order therefore sets which window covers which: the
        // stop window lies above the fail window, and the guide, built last, lies above them all.
        BuildLevelAims(canvas);
        BuildLevelStars(canvas);
        BuildLevelProps(canvas);
        BuildLevelTime(canvas);
        BuildLevelBuyWindow(canvas);
        BuildLevelPassWindow(canvas);
        BuildLevelNextLevelWindow(canvas);
        BuildLevelAddStepsWindow(canvas);
        BuildLevelFailWindow(canvas);
        BuildLevelStopWindow(canvas);
        // The guide runs only in level 1 (CenterControl starts it there); other levels have none.
        if (level == 1) touchToLaunch.go_btn_ShowGuide = BuildLevelGuide(canvas);
    }

    /// <summary>
    /// Returns the empty holder, not its collider child, so WallControl's fields refer to holders.
    /// edgeToCentre is the offset from the wall's edge to its circle's centre.
    /// </summary>
    static GameObject LevelWall(string name, Transform walls, Vector3 edgeToCentre)
    {
        Transform wall = Obj(name, walls);
        Transform body = Obj("Collider", wall);
        body.localPosition = edgeToCentre;
        CircleCollider(body.gameObject, WallCircleRadius, false);
        return wall.gameObject;
    }

    static void CircleCollider(GameObject g, float radius, bool trigger)
    {
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    /// <summary>What every ball and the centre carry: the Ball with its sprites, the renderer, the
    /// solid collider first and the trigger second, and the six neighbour points.</summary>
    static void BallParts(GameObject g, string triggerPrefix)
    {
        Ball ball = g.AddComponent<Ball>();
        // Starts as an empty list; nothing here adds fruits to it.
        ball.fruits = new List<Ball.FRUIT_TYPE>();
        // One sprite per entry of BallFruitNames, loaded from Fruits/<name> at the same index.
        ball.BallTypes = new Sprite[BallFruitNames.Length];
        for (int i = 0; i < BallFruitNames.Length; i++) ball.BallTypes[i] = Blank("Fruits/" + BallFruitNames[i]);
        g.AddComponent<SpriteRenderer>().sprite = ball.BallTypes[0];
        // Order matters: the solid collider is added before the trigger, and the launch-ball
        // prefab reads them back by index as C1 and C2.
        CircleCollider(g, BallSolidRadius, false);
        CircleCollider(g, BallTriggerRadius, true);
        for (int i = 0; i < BallTriggerNames.Length; i++)
        {
            float a = BallTriggerAngles[i] * Mathf.PI / 180f;
            // Each neighbour point is a child tagged Tags.TRIGGER, named with the prefix followed
            // by the direction name.
            Transform t = Obj(triggerPrefix + BallTriggerNames[i], g.transform, Tags.TRIGGER);
            // The point sits Ball.DIAMETER × Tags.JIANGE from the ball's centre along its angle.
            // At 90° the offset is about (0, DIAMETER × JIANGE, 0), since cos 90° is about 0.
            t.localPosition = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * (Ball.DIAMETER * Tags.JIANGE);
        }
    }

    static void BuildLevelAims(Transform canvas)
    {
        Transform t = Ui("UIAim", canvas);
        UIAim aim = t.gameObject.AddComponent<UIAim>();
        // The aim panel and its operation manager share one data manager: the same component goes
        // into UIAim.datamanager and into operationManager.dataManager.
        aim.datamanager = t.gameObject.AddComponent<UIAimDatamanager>();
        aim.operationManager = t.gameObject.AddComponent<UIAimOperationManager>();
        aim.operationManager.dataManager = aim.datamanager;
        Transform list = Ui("Aims", t);
        aim.operationManager.uiAimsPan = list.gameObject.AddComponent<UIAimsPan>();
        // The pooler sits on the list it fills, and its pooled object is the AimItem prefab that
        // RegisterLevelPrefabs registers.
        aim.operationManager.uiAimsPan.newObjectPooler = list.gameObject.AddComponent<NewObjectPooler>();
        aim.operationManager.uiAimsPan.newObjectPooler.pooledObject = Resources.Load<GameObject>("Prefabs/Level/AimItem");
    }

    static void BuildLevelStars(Transform canvas)
    {
        Transform t = Ui("UICircleProgress", canvas);
        UICircleProgress progress = t.gameObject.AddComponent<UICircleProgress>();
        progress.dataManager = t.gameObject.AddComponent<UICircleProgressDataManager>();
        progress.go_CircleProgress = Picture("CircleProgress", t).gameObject;
        ((RectTransform)progress.go_CircleProgress.transform).sizeDelta = new Vector2(200, 200);
        progress.goes_StarPos = new GameObject[3];
        progress.goes_GetStars = new GameObject[3];
        // Three star slots. The GetStar child of slot i is stored at goes_GetStars[i] and starts
        // hidden, so index i in both arrays refers to the same star.
        for (int i = 0; i < 3; i++)
        {
            progress.goes_StarPos[i] = Picture("StarPos" + i, t).gameObject;
            progress.goes_GetStars[i] = Hidden(Picture("GetStar", progress.goes_StarPos[i].transform).transform).gameObject;
        }
    }

    static void BuildLevelProps(Transform canvas)
    {
        Transform t = Ui("UIProp", canvas);
        UIProp prop = t.gameObject.AddComponent<UIProp>();
        prop.dataManager = t.gameObject.AddComponent<UIPropDataManager>();
        prop.operationManager = t.gameObject.AddComponent<UIPropOperationManager>();
        // As with the aim panel, UIProp and its operation manager share one data manager.
        prop.operationManager.dataManager = prop.dataManager;
        prop.go_Menu = Ui("Menu", t).gameObject;
        Transform list = Ui("Props", prop.go_Menu.transform);
        prop.operationManager.uiPropsPan = list.gameObject.AddComponent<UIPropsPan>();
        prop.operationManager.uiPropsPan.newObjectPooler = list.gameObject.AddComponent<NewObjectPooler>();
        prop.operationManager.uiPropsPan.newObjectPooler.pooledObject = Resources.Load<GameObject>("Prefabs/Level/PropItem");
        // The mask is a hidden picture directly under UIProp, outside the menu that holds the
        // props list.
        prop.operationManager.go_Mask = Hidden(Picture("Mask", t).transform).gameObject;
    }

    static void BuildLevelTime(Transform canvas)
    {
        Transform t = Ui("UITime", canvas);
        UITime time = t.gameObject.AddComponent<UITime>();
        // The whole time readout lives in a menu that starts hidden, and every part below is a
        // child of it.
        time.go_Menu = Hidden(Ui("Menu", t)).gameObject;
        time.go_MoveLine = Picture("MoveLine", time.go_Menu.transform).gameObject;
        Image mask = Picture("Mask", time.go_Menu.transform);
        mask.fillAmount = 0;
        time.go_Mask = mask.gameObject;
        time.txt_Time = Label("Txt_Time", time.go_Menu.transform);
        time.txt_AimScore = Label("Txt_AimScore", time.go_Menu.transform);
    }

    static void BuildLevelBuyWindow(Transform canvas)
    {
        Transform t = Ui("UIBuyWindowInfo", canvas);
        UIBuyWindowInfo window = t.gameObject.AddComponent<UIBuyWindowInfo>();
        window.dataManager = t.gameObject.AddComponent<UIBuyWindowInfoDataManager>();
        UIBuyWindowInfoOperationManager op = t.gameObject.AddComponent<UIBuyWindowInfoOperationManager>();
        window.operationManager = op;
        op.dataManager = window.dataManager;
        Transform menu = Hidden(Ui("Menu", t));
        window.go_Menu = menu.gameObject;
        op.txt_Content = Label("Txt_Content", menu);
        op.img_Prop = Picture("Img_Prop", menu);
        op.icons = new Sprite[7];
        // Seven icons indexed by Tags.Props. Entry i is loaded from Props/ plus the name of the
        // enum member with value i. A value with no named member gives its digits instead, since
        // enum ToString falls back to the number.
        for (int i = 0; i < op.icons.Length; i++) op.icons[i] = Blank("Props/" + (Tags.Props)i);
        op.txt_PropNums = Label("Txt_PropNums", menu);
        // In the level, pay and close both go to this window's operation manager.
        Btn("Btn_Pay", menu, op.OnClick_PayTrPay);
        Btn("Btn_Close", menu, op.OnClick_Close);
    }

    static void BuildLevelPassWindow(Transform canvas)
    {
        Transform t = Ui("UIPassWindowInfo", canvas);
        UIPassWindowInfo window = t.gameObject.AddComponent<UIPassWindowInfo>();
        window.dataManager = t.gameObject.AddComponent<UIPassWindowInfoDataManager>();
        UIPassWindowInfoOperationManager op = t.gameObject.AddComponent<UIPassWindowInfoOperationManager>();
        window.operationManager = op;
        op.dataManager = window.dataManager;
        Transform menu = Hidden(Ui("Menu", t));
        window.go_Menu = menu.gameObject;
        // BgLightRot sits on the light picture of the pass window.
        Picture("Light", menu).gameObject.AddComponent<BgLightRot>();
        op.Goes_GetStars = new GameObject[3];
        // Three earned stars. Each starts hidden and has its own Animator on the "Star" clip.
        for (int i = 0; i < 3; i++)
        {
            Transform star = Hidden(Picture("Star" + i, menu).transform);
            Host.Animate(star.gameObject.AddComponent<Animator>(), "Star");
            op.Goes_GetStars[i] = star.gameObject;
        }
        op.BalckStarTwo = Hidden(Picture("BlackStarTwo", menu).transform).gameObject;
        op.BlackStarThree = Hidden(Picture("BlackStarThree", menu).transform).gameObject;
        op.GlintStarLeft = Hidden(Picture("GlintStarLeft", menu).transform).gameObject;
        op.GlintStarCentre = Hidden(Picture("GlintStarCentre", menu).transform).gameObject;
        op.GlintStarRight = Hidden(Picture("GlintStarRight", menu).transform).gameObject;
        op.txt_LevelScore = Label("Txt_Score", menu);
        op.txt_YinBiNums = Label("Txt_YinBi", menu);
        Btn("Btn_ToMain", menu, op.Btn_OnClickToMain);
        Btn("Btn_NextLevel", menu, op.Btn_OnClickToNextLevel);
        Btn("Btn_PlayAgain", menu, op.Btn_OnClick_PlayAgain);
    }

    /// <summary>The next-level window; its start button reads the chosen props under
    /// Canvas/UINextLevelWindowInfo/GameObject/Menu/Props (none are placed there).</summary>
    static void BuildLevelNextLevelWindow(Transform canvas)
    {
        Transform t = Ui("UINextLevelWindowInfo", canvas);
        UINextLevelWindowInfo window = t.gameObject.AddComponent<UINextLevelWindowInfo>();
        window.dataManager = t.gameObject.AddComponent<UINextLevelWindowInfoDataManager>();
        UINextLevelWindowInfoOperationManager op = t.gameObject.AddComponent<UINextLevelWindowInfoOperationManager>();
        window.operationManager = op;
        op.dataManager = window.dataManager;
        // Here go_Menu is an extra hidden "GameObject" holder, and both the mask and the menu sit
        // under it.
        Transform root = Hidden(Ui("GameObject", t));
        window.go_Menu = root.gameObject;
        Picture("Mask", root);
        Transform menu = Ui("Menu", root);
        op.txt_LevelTittle = Label("Txt_Title", menu);
        op.NumberScoreText = Label("NumberScoreText", menu);
        op.Parent = Ui("Targets", menu).gameObject;
        op.TargetPrefab = Resources.Load<GameObject>("Prefabs/Level/Target");
        // Icon order for Img_Props: TURQUOISE comes before GREEN, unlike BallFruitNames, and
        // AIMSCORE is added at the end, eight in all.
        string[] aimIcons = { "ORANGE", "PINK", "PURPLE", "RED", "TURQUOISE", "GREEN", "AIM", "AIMSCORE" };
        op.Img_Props = new Sprite[aimIcons.Length];
        for (int i = 0; i < aimIcons.Length; i++) op.Img_Props[i] = Blank("Aims/" + aimIcons[i]);
        // An empty Props holder at the path the summary says the start button reads.
        Ui("Props", menu);
        // Built with a null handler; StartLevelEvent.OnClick is then wired through Host.Wire, and
        // Btn_Back reuses the same StartLevelEvent.
        Button start = Btn("StartBtn", menu, null);
        StartLevelEvent startLevel = start.gameObject.AddComponent<StartLevelEvent>();
        Host.Wire(start.onClick, startLevel.OnClick);
        op.btn_StartBtn = start.gameObject;
        Btn("Btn_Back", menu, startLevel.Onclick_BacktoMenu);
        Btn("Btn_Close", menu, window.Hide);
    }

    static void BuildLevelAddStepsWindow(Transform canvas)
    {
        Transform t = Ui("UIUsingAddStepsWindowInfo", canvas);
        UIUsingAddStepsWindowInfo window = t.gameObject.AddComponent<UIUsingAddStepsWindowInfo>();
        window.dataManager = t.gameObject.AddComponent<UIUsingAddStepsWindowInfoDataManager>();
        UIUsingAddStepsWindowInfoOperationManager op = t.gameObject.AddComponent<UIUsingAddStepsWindowInfoOperationManager>();
        window.operationManager = op;
        op.dataManager = window.dataManager;
        Transform menu = Hidden(Ui("Menu", t));
        window.go_Menu = menu.gameObject;
        op.Txt_PropNums = Label("Txt_PropNums", menu);
        op.Txt_CountDown = Label("Txt_CountDown", menu);
        // Txt_Countinue is the "Text" label inside the continue button, so the operation manager
        // holds the button's own text.
        op.Txt_Countinue = Label("Text", Btn("Btn_Continue", menu, op.Onclick_Continue).transform);
        Btn("Btn_Close", menu, op.Onclick_Close);
    }

    static void BuildLevelFailWindow(Transform canvas)
    {
        Transform t = Ui("UIFailWindowInfo", canvas);
        UIFailWindowInfo window = t.gameObject.AddComponent<UIFailWindowInfo>();
        // This window gets no data or operation manager; its two buttons call UIFailWindowInfo's
        // own handlers.
        Transform menu = Hidden(Ui("Menu", t));
        window.Go_Menu = menu.gameObject;
        window.txt_Level = Label("Txt_Level", menu);
        Btn("Btn_TurnToLevelPage", menu, window.Btn_OnClick_TurnToLevelPage);
        Btn("Btn_PlayAgain", menu, window.Btn_OnClick_PlayAgain);
    }

    static void BuildLevelStopWindow(Transform canvas)
    {
        Transform t = Ui("UIStopWindowInfo", canvas);
        UIStopWindowInfo window = t.gameObject.AddComponent<UIStopWindowInfo>();
        // This operation manager is given no data manager; only the window points at it.
        UIStopWindowInfoOperationManager op = t.gameObject.AddComponent<UIStopWindowInfoOperationManager>();
        window.operationManager = op;
        // As in the next-level window, a hidden "GameObject" holder is go_Menu and contains both
        // the mask and the menu.
        Transform root = Hidden(Ui("GameObject", t));
        window.Go_Menu = root.gameObject;
        window.Mask = Picture("Mask", root).gameObject;
        // The mask and the menu each get an Animator and an UpAnimScr pointing at it. "MaskShow"
        // and "ImageMove" play first, and the "Up" trigger leads to "MaskUp" and "ImUpMove".
        Animator maskAnim = window.Mask.AddComponent<Animator>();
        Host.Animate(maskAnim, "MaskShow", "Up", "MaskUp");
        window.Mask.AddComponent<UpAnimScr>().anim = maskAnim;
        window.Menu = Picture("Menu", root).gameObject;
        window.anima_Stop = window.Menu.AddComponent<Animator>();
        Host.Animate(window.anima_Stop, "ImageMove", "Up", "ImUpMove");
        window.Menu.AddComponent<UpAnimScr>().anim = window.anima_Stop;
        window.anim_Flap = Picture("Flap", window.Menu.transform).gameObject.AddComponent<Animator>();
        Host.Animate(window.anim_Flap, "FlapImAn");
        Transform menu = window.Menu.transform;
        Btn("Btn_Continue", menu, window.Hide);
        // Voice and music buttons each hold a hidden close mark, and the operation manager keeps
        // the marks, not the buttons.
        op.go_isVoiceClose = Hidden(Picture("VoiceClose", Btn("Btn_Voice", menu, op.Btn_OnClick_Voice).transform).transform).gameObject;
        op.go_isMusicClose = Hidden(Picture("MusicClose", Btn("Btn_Music", menu, op.Btn_OnClick_Music).transform).transform).gameObject;
        Btn("Btn_Rule", menu, op.Btn_OnClick_Rule);
        Btn("Btn_PlayAgain", menu, op.Btn_OnClick_PlayAgain);
        Btn("Btn_Exit", menu, op.Btn_OnClick_Exit);
    }

    /// <summary>The guide: twelve panels (tag UIGuide, a tap moves on), those where a shot moves on
    /// with a launch hole (tag UILaunch), the prop bar's mask and the button that reopens the
    /// guide. Returns that button.</summary>
    static GameObject BuildLevelGuide(Transform canvas)
    {
        Transform t = Ui("UIGuide", canvas);
        GuideControl guide = t.gameObject.AddComponent<GuideControl>();
        guide.go_Guides = new GameObject[12];
        for (int i = 0; i < guide.go_Guides.Length; i++)
        {
            // Panels are named Guide01 to Guide12, because "00" pads to two digits (i = 0 gives
            // "Guide01"). Each panel takes the sprite of the same name.
            Transform panel = Hidden(Ui("Guide" + (i + 1).ToString("00"), t, "UIGuide"));
            panel.gameObject.AddComponent<Image>().sprite = Blank("Guides/Guide" + (i + 1).ToString("00"));
            panel.gameObject.AddComponent<NextGuide>();
            // Launch holes go on the 1st, 2nd, 7th, 9th and 11th panels (indices 0, 1, 6, 8, 10).
            if (i == 0 || i == 1 || i == 6 || i == 8 || i == 10)
                Ui("LaunchArea", panel, "UILaunch").gameObject.AddComponent<MaskPanelControl>();
            guide.go_Guides[i] = panel.gameObject;
        }
        guide.go_Prop_Mask = Picture("PropMask", t).gameObject;
        // The reopen button sits on the canvas, not inside UIGuide. It is stored in the guide and
        // also returned to BuildLevel for UITouchToLaunch.
        Button show = Btn("Btn_ShowGuide", canvas, guide.OnClick_ShowGuideButton);
        Animator hide = show.gameObject.AddComponent<Animator>();
        Host.Animate(hide, "HideButton");
        // Its "HideButton" animator is added disabled, so the clip does not run until something
        // enables the animator.
        hide.enabled = false;
        guide.go_btn_ShowGuide = show.gameObject;
        return show.gameObject;
    }

    /// <summary>
    /// Registers one factory per level prefab path. The cluster ball is built without a
    /// Rigidbody2D, unlike the launch and around balls, and is the only one tagged Tags.BALL.
    /// </summary>
    static void RegisterLevelPrefabs()
    {
        // The cluster ball (BallControl.BALL and the ball a landing shot becomes), tagged Balls.
        Host.AddPrefab(Tags.BALL_PREFAB, () => BallPrefab("RedBall", Tags.BALL, false));
        // The launch ball: a body (the scripts zero its gravity) and the fly-back at the pass.
        Host.AddPrefab("Prefabs/Level/LaunchBall", () =>
        {
            GameObject g = BallPrefab("LaunchBall", "Untagged", true);
            LaunchBallAnim anim = g.AddComponent<LaunchBallAnim>();
            // C1 and C2 rely on BallParts having added the solid collider before the trigger.
            CircleCollider2D[] colliders = g.GetComponentsInChildren<CircleCollider2D>();
            anim.C1 = colliders[0];
            anim.C2 = colliders[1];
            anim.anim = g.AddComponent<Animator>();
            Host.Animate(anim.anim, "Move");
            // The fly-back animator starts disabled; LaunchBallAnim holds it for the pass.
            anim.anim.enabled = false;
            return g;
        });
        Host.AddPrefab("Prefabs/Level/NextBall", () => BallPrefab("NextBall", "Untagged", false));
        // Around balls drift in by Translate: a body without gravity.
        Host.AddPrefab("Prefabs/Level/AroundBall", () =>
        {
            GameObject g = BallPrefab("AroundBall", "Untagged", true);
            g.GetComponent<Rigidbody2D>().gravityScale = 0;
            return g;
        });
        Host.AddPrefab("Prefabs/Level/AimItem", () =>
        {
            Transform t = Ui("AimItem", null);
            UIAimItem item = t.gameObject.AddComponent<UIAimItem>();
            item.img_AimType = Picture("Img_Aim", t);
            item.icons = new Sprite[7];
            // Icons 0 to 5 are the six colour names in BallFruitNames order (ORANGE to TURQUOISE),
            // and icon 6 is Aims/AIM. BOOM and CHANGE get no icon.
            for (int i = 0; i < 6; i++) item.icons[i] = Blank("Aims/" + BallFruitNames[i]);
            item.icons[6] = Blank("Aims/AIM");
            item.go_Nums = Ui("Nums", t).gameObject;
            item.txt_Nums = Label("Txt_Nums", item.go_Nums.transform);
            item.go_Complete = Hidden(Picture("Complete", t).transform).gameObject;
            return t.gameObject;
        });
        Host.AddPrefab("Prefabs/Level/PropItem", () =>
        {
            Button b = Btn("PropItem", null, null);
            UIPropItem item = b.gameObject.AddComponent<UIPropItem>();
            Host.Wire(b.onClick, item.PropOnClick);
            item.txt_PropNums = Label("Txt_PropNums", b.transform);
            item.img_Prop = Picture("Img_Prop", b.transform);
            // Three prop icons, indexed in this order: BOOM, ADDSTEPS, CHANGE.
            item.icons = new[] { Blank("Props/BOOM"), Blank("Props/ADDSTEPS"), Blank("Props/CHANGE") };
            item.go_Buy = Hidden(Picture("Buy", b.transform).transform).gameObject;
            return b.gameObject;
        });
        Host.AddPrefab("Prefabs/Level/Target", () =>
        {
            // The same shape as Main's TargetIm prefab: an icon, an inner image with a Text, and a
            // hidden aim-score label, with no script attached.
            Image icon = Picture("TargetImPrefabs", null);
            Label("Text", Picture("Image", icon.transform).transform);
            Hidden(Label("txt_AimScore", icon.transform).transform);
            return icon.gameObject;
        });
        Host.AddPrefab("Prefabs/Level/SmallBubble", () =>
        {
            Image bubble = Picture("SmallBubble", null);
            bubble.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            return bubble.gameObject;
        });
    }

    /// <summary>
    /// body adds a Rigidbody2D after the ball parts, so its colliders already exist when the body
    /// is added.
    /// </summary>
    static GameObject BallPrefab(string name, string tag, bool body)
    {
        GameObject g = Obj(name, null, tag).gameObject;
        // An empty prefix, so the neighbour points carry the plain direction names ("right",
        // "left_top" and so on).
        BallParts(g, "");
        if (body) g.AddComponent<Rigidbody2D>();
        return g;
    }
}
