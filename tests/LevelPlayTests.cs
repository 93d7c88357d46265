using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a level does, played in the level scenes entered from Main through the start button: the
/// board, a shot, the props, the pass, the walls and the stamina clock; then the rules they rest on.
/// Fruits are random: a test that needs a layout sets it on the board with the game's own
/// Ball.setFruit before the shot.
/// </summary>
public class LevelPlayTests : EngineTest
{
    /// <summary>The distance between two neighbouring balls (MapControl's ring step).</summary>
    static readonly float Spacing = Ball.DIAMETER * Tags.JIANGE;

    // ---- playing ----

    /// <summary>A returning player (no first-login guide) enters the level from the menu and waits
    /// until the centre animation has ended and a ball sits in the launcher.</summary>
    static void Play(int level)
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetLoginState();
        StartGame();
        EnterLevel(level);
        Assert.True(Host.FramesUntil(Ready, 500), "no ball to shoot");
    }

    /// <summary>A shot can be aimed: the centre animation is over, the launch ball sits in the
    /// launcher, the preview queue stands still and the prop bar is not masked.</summary>
    static bool Ready()
    {
        GameObject ball = LaunchBall();
        return GameManager.Instance.AniPlayEnd && ball != null && ball.transform.position.z == 0
            && !nextimage.Instance.isMove && !UIProp.Instance.operationManager.go_Mask.activeSelf;
    }

    static GameObject LaunchBall()
    {
        return GameObject.FindGameObjectWithTag("LaunchBall");
    }

    static GameObject[] Balls()
    {
        return GameObject.FindGameObjectsWithTag("Balls");
    }

    /// <summary>The cluster ball nearest the launcher: the first a straight shot meets.</summary>
    static Ball Lowest()
    {
        Vector3 from = LaunchBall().transform.position;
        return Balls().OrderBy(b => (b.transform.position - from).magnitude).First().GetComponent<Ball>();
    }

    static Vector3 ScreenPoint(Component c)
    {
        return Camera.main.WorldToScreenPoint(c.transform.position);
    }

    /// <summary>The pointer enters the launch area, aims at a screen point, presses and releases;
    /// then frames until the ball has landed (or left) and the burst check has run.</summary>
    static void Shoot(Vector3 screenPoint)
    {
        GameObject ball = LaunchBall();
        Aim(screenPoint);
        Host.Press(true);
        Host.Frame();
        Host.Press(false);
        Host.Frame();
        Assert.True(Host.FramesUntil(() => ball == null && !BallControl._instance.isCheck, 500), "the shot did not land");
    }

    static void Aim(Vector3 screenPoint)
    {
        Host.Hover(GameObject.Find("Canvas/" + Tags.TOUCHAREA), true);
        Host.Pointer(screenPoint);
        Host.Frame();
    }

    static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static int Owned(Prop.PropTypes type)
    {
        return PersonSystem.LoadOneProps(type).PropNums;
    }

    /// <summary>The balls a shot took off the board: tagged before (or the landed ball), not now.</summary>
    static List<GameObject> Removed(IEnumerable<GameObject> before)
    {
        HashSet<GameObject> now = new HashSet<GameObject>(Balls());
        return before.Where(b => !now.Contains(b)).ToList();
    }

    /// <summary>Level 1's board with every ball of one fruit but the six corners of the outer ring,
    /// oranges (the level's aim), then one shot of that fruit at an outer-ring ball beside the lowest
    /// corner: the fruit bursts whole and the corners, cut off, fall. The pass window follows.</summary>
    static void PassLevelOne()
    {
        Ball.FRUIT_TYPE fruit = LaunchBall().GetComponent<Ball>().fruit_type;
        Assert.Equal(Ball.FRUIT_TYPE.RED, fruit);   // level 1's first ball is always red
        foreach (GameObject g in Balls())
        {
            Ball b = g.GetComponent<Ball>();
            b.setFruit(b.place.layer == 4 && b.place.number == 0 ? (int)Ball.FRUIT_TYPE.ORANGE : (int)fruit);
        }
        Shoot(ScreenPoint(Lowest().tree.right.transform));
        Assert.True(Host.FramesUntil(() => UIPassWindowInfo.Instance.go_Menu.activeSelf, 2000), "no pass window");
    }

    /// <summary>A level's row in the game data (src/Resources/Properties.xml), read apart from the game.</summary>
    static XElement LevelData(int level)
    {
        return XDocument.Load(Path.Combine(Host.ResourcesFolder, "Properties.xml")).Root.Element("levels").Elements("level")
            .Single(e => (string)e.Attribute("id") == level.ToString());
    }

    // ---- the board ----

    [Fact]
    public void EachLevelLaysOutItsPatternCloversLinksStepsAimsAndStarMarks()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetShowAdsState();   // ads removed: every start goes straight into the level
        for (int level = 1; level < 30; level++) PersonSystem.SetLevels(level.ToString(), 1);
        StartGame();
        for (int level = 1; level <= 30; level++)
        {
            if (level > 1)
            {
                Host.Click(GameObject.Find("Canvas/Top/Btn_Return"));
                Assert.True(Host.FramesUntil(MenuLoaded, 1000));
            }
            EnterLevel(level);
            Host.Frame();
            XElement data = LevelData(level);
            string[] aimTypes = ((string)data.Attribute("aimType")).Split(',');
            string[] aimNums = ((string)data.Attribute("aimNums")).Split(',');
            int[] stars = ((string)data.Attribute("starScore")).Split(',').Select(int.Parse).ToArray();

            // The pattern: distinct points of the hexagonal lattice, one to four rings around the centre.
            GameObject[] balls = Balls();
            Vector3 centre = GameObject.FindGameObjectWithTag("Center").transform.position;
            Assert.NotEmpty(balls);
            Assert.Equal(balls.Length, balls.Select(b => (Vector2)b.transform.position).Distinct().Count());
            foreach (GameObject b in balls)
            {
                Vector3 d = (b.transform.position - centre) / Spacing;
                double q = d.x / System.Math.Sin(System.Math.PI / 3), r = d.y - q / 2;   // lattice coordinates
                Assert.True(System.Math.Abs(q - System.Math.Round(q)) < 0.01 && System.Math.Abs(r - System.Math.Round(r)) < 0.01, "off the lattice in level " + level);
                double ring = new[] { q, r, q + r }.Max(x => System.Math.Abs(System.Math.Round(x)));
                Assert.InRange(ring, 1, 4);
            }
            if (level == 1) Assert.Equal(60, balls.Length);

            // Clovers: as many as the AIM goal asks.
            int clovers = aimTypes.Select((t, i) => t == "AIM" ? int.Parse(aimNums[i]) : 0).Sum();
            Assert.Equal(clovers, balls.Count(b => b.GetComponent<Ball>().fruit_type == Ball.FRUIT_TYPE.AIM));

            // Links: each ball to exactly the balls (and the centre) one step away.
            GameObject[] linkable = balls.Concat(new[] { GameObject.FindGameObjectWithTag("Center") }).ToArray();
            foreach (GameObject b in balls)
            {
                Ball.Tree t = b.GetComponent<Ball>().tree;
                GameObject[] linked = new[] { t.left, t.left_top, t.left_middle, t.right, t.right_top, t.right_middle }.Where(n => n != null).ToArray();
                GameObject[] near = linkable.Where(n => Mathf.Abs((n.transform.position - b.transform.position).magnitude - Spacing) < 0.02f).ToArray();
                Assert.Equal(near.OrderBy(n => n.GetHashCode()), linked.OrderBy(n => n.GetHashCode()));
            }

            // The steps label, the aims panel (a score aim shows the clock instead) and the star marks
            // on the ring, in threshold order.
            Assert.Equal((string)data.Attribute("steps"), TextOf("Canvas/Top/Txt_Steps"));
            UIAimItem[] shown = GameObject.Find("Canvas/UIAim/Aims").GetComponentsInChildren<UIAimItem>();
            Assert.Equal(aimTypes.Where(t => t != "AIMSCORE"), shown.Select(i => i.img_AimType.sprite.name));
            Assert.Equal(aimNums.Where((n, i) => aimTypes[i] != "AIMSCORE"), shown.Select(i => i.txt_Nums.text));
            if (aimTypes.Contains("AIMSCORE")) Assert.Equal(stars[0].ToString(), TextOf("Canvas/UITime/Menu/Txt_AimScore"));
            else Assert.Null(GameObject.Find("Canvas/UITime/Menu"));
            Vector3[] marks = UICircleProgress.Instance.goes_StarPos.Select(s => s.transform.localPosition).ToArray();
            foreach (Vector3 m in marks)
            {
                Assert.Equal(100f, ((Vector2)m).magnitude, 2);
                Assert.True(m.y < 0);
            }
            Assert.True(marks[0].x < marks[1].x && marks[1].x < marks[2].x);
        }
    }

    // ---- a shot ----

    [Fact]
    public void AShotLandsBesideTheHitBallBurstsItsFruitDropsTheCutOffBallAndBringsTheNextBall()
    {
        Play(1);
        GameObject ball = LaunchBall();
        Assert.Equal(Ball.FRUIT_TYPE.RED, ball.GetComponent<Ball>().fruit_type);   // level 1's first ball
        // All oranges but the lowest ball, the one above it and two more in a row, red like the
        // shot; the orange outer ball between them rests on just these four.
        foreach (GameObject g in Balls()) g.GetComponent<Ball>().setFruit((int)Ball.FRUIT_TYPE.ORANGE);
        Ball hit = Lowest();
        Ball hanging = hit.tree.right.GetComponent<Ball>();
        Ball[] group = { hit, hit.tree.right_top.GetComponent<Ball>(), hanging.tree.right_top.GetComponent<Ball>(), hanging.tree.right.GetComponent<Ball>() };
        foreach (Ball b in group) b.setFruit((int)Ball.FRUIT_TYPE.RED);
        Ball.FRUIT_TYPE next = nextimage.Instance.launchballs[2].GetComponent<Ball>().fruit_type;
        GameObject[] before = Balls();

        Aim(ScreenPoint(hit));
        LineRenderer line = GameObject.Find("Launch/AimLine").GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.True((line.positions[1] - ball.transform.position).magnitude < 0.001f);
        Assert.Equal(2f, (line.positions[0] - line.positions[1]).magnitude, 3);
        Shoot(ScreenPoint(hit));

        // It landed in the free slot below the ball it hit and burst with the four reds; the outer
        // ball fell: six balls, 88 each, one of them an orange off the aim.
        GameObject landed = BallControl._instance.launchball;
        Assert.True((landed.transform.position - hit.transform.position - new Vector3(0, -Spacing, 0)).magnitude < 0.001f);
        List<GameObject> removed = Removed(before.Concat(new[] { landed }));
        Assert.Equal(new HashSet<GameObject>(group.Select(b => b.gameObject).Concat(new[] { landed, hanging.gameObject })), new HashSet<GameObject>(removed));
        Assert.Equal(before.Length - 5, Balls().Length);
        Assert.NotNull(hanging.GetComponent<Rigidbody2D>());
        Assert.Equal("528", TextOf("Canvas/Top/Txt_Score"));
        Assert.Equal("5", GameObject.Find("Canvas/UIAim/Aims").GetComponentInChildren<UIAimItem>().txt_Nums.text);

        // The falling balls are gone a second later; one step spent; the preview's front ball is
        // the next to shoot.
        Assert.True(Host.FramesUntil(Ready, 300));
        Host.Frames(50);
        Assert.True(removed.All(b => b == null));
        Assert.Equal("24", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Equal(next, LaunchBall().GetComponent<Ball>().fruit_type);
        Assert.True(nextimage.Instance.launchballs.All(b => b != null));
    }

    [Fact]
    public void TwoOfAFruitStayAndThreeBurst()
    {
        Play(1);
        Ball.FRUIT_TYPE first = LaunchBall().GetComponent<Ball>().fruit_type;
        Ball.FRUIT_TYPE next = nextimage.Instance.launchballs[2].GetComponent<Ball>().fruit_type;
        Ball.FRUIT_TYPE other = new[] { Ball.FRUIT_TYPE.ORANGE, Ball.FRUIT_TYPE.PINK, Ball.FRUIT_TYPE.PURPLE }.First(f => f != first && f != next);
        foreach (GameObject g in Balls()) g.GetComponent<Ball>().setFruit((int)other);
        Ball hit = Lowest();
        hit.setFruit((int)first);
        int before = Balls().Length;
        Shoot(ScreenPoint(hit));
        Assert.Equal(before + 1, Balls().Length);
        Assert.Equal("0", TextOf("Canvas/Top/Txt_Score"));
        Assert.True(Host.FramesUntil(Ready, 300));

        // The ball that hangs below the hit one and the hit one take the next shot's fruit.
        Ball hanging = BallControl._instance.launchball.GetComponent<Ball>();
        hanging.setFruit((int)next);
        hit.setFruit((int)next);
        GameObject[] board = Balls();
        Shoot(ScreenPoint(hanging));
        GameObject landed = BallControl._instance.launchball;
        Assert.Equal(new HashSet<GameObject> { hit.gameObject, hanging.gameObject, landed }, new HashSet<GameObject>(Removed(board.Concat(new[] { landed }))));
        Assert.Equal((3 * 88).ToString(), TextOf("Canvas/Top/Txt_Score"));
    }

    [Fact]
    public void NoShotBeforeTheCentreAnimationOutsideTheLaunchAreaOrBelowTheAimingLine()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetLoginState();
        StartGame();
        EnterLevel(1);
        Host.Frame();
        GameObject ball = LaunchBall();
        System.Func<Vector3, bool> fires = point =>
        {
            Host.Pointer(point);
            Host.Frame();
            Host.Press(true);
            Host.Frame();
            Host.Press(false);
            Host.Frames(2);
            return ball.GetComponent<Rigidbody2D>().velocity != Vector2.zero;
        };
        Vector3 atBall = ScreenPoint(Lowest());

        // The centre still turns.
        Host.Hover(GameObject.Find("Canvas/" + Tags.TOUCHAREA), true);
        Assert.False(GameManager.Instance.AniPlayEnd);
        Assert.False(fires(atBall));
        Assert.Empty(GameObject.Find("Launch/AimLine").GetComponent<LineRenderer>().positions);
        Assert.True(Host.FramesUntil(Ready, 500));

        // The pointer left the launch area; then inside it, but below 22% of the screen.
        Host.Hover(GameObject.Find("Canvas/" + Tags.TOUCHAREA), false);
        Assert.False(fires(atBall));
        Host.Hover(GameObject.Find("Canvas/" + Tags.TOUCHAREA), true);
        Assert.False(fires(new Vector3(Screen.width / 2, Screen.height * 0.2f, 0)));
        Assert.Equal("25", TextOf("Canvas/Top/Txt_Steps"));
        Assert.True(fires(atBall));
    }

    [Fact]
    public void EveryFifthShotBringsFiveAroundBallsThatDriftInAndJoinTheCluster()
    {
        Play(1);
        for (int shot = 1; shot <= 5; shot++)
        {
            Assert.Empty(GameObject.FindGameObjectsWithTag("AroundBall"));
            Shoot(ScreenPoint(Lowest()));
            if (shot < 5) Assert.True(Host.FramesUntil(Ready, 300));
        }
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("AroundBall").Length);
        int balls = Balls().Length;
        Assert.True(Host.FramesUntil(() => GameObject.FindGameObjectsWithTag("AroundBall").Length == 0, 300));
        Assert.Equal(balls + 5, Balls().Length);
        Assert.Equal("20", TextOf("Canvas/Top/Txt_Steps"));
    }

    [Fact]
    public void ConnectCheckCountsTheLinkedBallsOfOneFruitButNeverTheCentre()
    {
        StartGame();
        EnterLevel(1);
        Host.Frame();
        foreach (GameObject g in Balls()) g.GetComponent<Ball>().setFruit((int)Ball.FRUIT_TYPE.PINK);
        ConnectCheck check = new ConnectCheck();
        check.create();
        Ball lowest = Lowest();
        Assert.Equal(60, check.checkConnect(lowest));   // the whole board, linked ring to ring

        // Three oranges in a row; an orange elsewhere; the six around the centre (itself an orange).
        Ball[] row = { lowest, lowest.tree.right.GetComponent<Ball>(), lowest.tree.right.GetComponent<Ball>().tree.right.GetComponent<Ball>() };
        Ball top = Balls().OrderBy(g => g.transform.position.y).Last().GetComponent<Ball>();
        Ball[] inner = Balls().Select(g => g.GetComponent<Ball>()).Where(b => b.place.layer == 1).ToArray();
        foreach (Ball b in row.Concat(inner).Concat(new[] { top })) b.setFruit((int)Ball.FRUIT_TYPE.ORANGE);
        Assert.Equal(Ball.FRUIT_TYPE.ORANGE, GameObject.FindGameObjectWithTag("Center").GetComponent<Ball>().fruit_type);
        check.create();
        Assert.Equal(3, check.checkConnect(row[2]));
        Assert.Equal(new HashSet<Ball>(row), new HashSet<Ball>(check.ball.Take(3)));
        check.create();
        Assert.Equal(1, check.checkConnect(top));
        check.create();
        Assert.Equal(6, check.checkConnect(inner[0]));
    }

    [Fact]
    public void ALandingBallTakesTheHitBallsSlotNearestToIt()
    {
        StartGame();
        EnterLevel(1);
        Host.Frame();
        Ball hit = Lowest();
        GameObject shot = new GameObject("Shot");
        GameObject placed = Object.Instantiate(Resources.Load<GameObject>(Tags.BALL_PREFAB));
        System.Func<Vector3, Vector3> slotFor = from =>
        {
            shot.transform.position = hit.transform.position + from;
            return BallControl._instance.CaseTriggerToPosition(shot, hit.gameObject, placed) - hit.transform.position;
        };
        System.Func<float, Vector3> slotAt = degrees => new Vector3(Mathf.Cos(degrees * Mathf.PI / 180), Mathf.Sin(degrees * Mathf.PI / 180), 0) * Spacing;
        Assert.True((slotFor(new Vector3(0, -1, 0)) - slotAt(270)).magnitude < 0.001f);
        Assert.True((slotFor(new Vector3(-1, -0.5f, 0)) - slotAt(210)).magnitude < 0.001f);
        Assert.True((slotFor(new Vector3(1, -0.7f, 0)) - slotAt(330)).magnitude < 0.001f);

        // Beside the centre: one of its own slots, on the first ring.
        GameObject centre = GameObject.FindGameObjectWithTag("Center");
        shot.transform.position = centre.transform.position + new Vector3(0, -1, 0);
        Vector3 slot = BallControl._instance.CaseTriggerToPosition(shot, centre, placed);
        Assert.True((slot - centre.transform.position - slotAt(270)).magnitude < 0.001f);
        Assert.Equal(1, placed.GetComponent<Ball>().place.layer);
    }

    // ---- props ----

    [Fact]
    public void BombChangeAndAddStepsWorkInTheLevelAndEachSpendsOneInTheSave()
    {
        Play(1);
        UIPropItem[] row = PropRow();
        Assert.Equal(new[] { "BOOM", "ADDSTEPS", "CHANGE" }, row.Select(p => p.img_Prop.sprite.name));
        Assert.Equal(new[] { "2", "2", "2" }, row.Select(p => p.txt_PropNums.text));

        // The bomb, fired at an outer ball beside the lowest: lands below it and clears the balls
        // around its slot, the hit ball and the lowest; no step is spent.
        Host.Click(row[0].gameObject);
        Host.Frames(50);
        Assert.Equal(Ball.FRUIT_TYPE.BOOM, LaunchBall().GetComponent<Ball>().fruit_type);
        Assert.Equal(1, Owned(Prop.PropTypes.BOOM));
        Assert.Equal("1", row[0].txt_PropNums.text);
        Ball lowest = Lowest(), hit = lowest.tree.right.GetComponent<Ball>();
        GameObject[] before = Balls();
        Shoot(ScreenPoint(hit));
        Assert.Equal(new HashSet<GameObject> { lowest.gameObject, hit.gameObject }, new HashSet<GameObject>(Removed(before)));
        Assert.Equal(before.Length - 2, Balls().Length);
        Assert.Equal((3 * 88).ToString(), TextOf("Canvas/Top/Txt_Score"));   // the two and the bomb
        Assert.True(Host.FramesUntil(Ready, 300));
        Assert.Equal("25", TextOf("Canvas/Top/Txt_Steps"));

        // The colour changer takes the fruit of the ball it hits and bursts with it.
        Host.Click(row[2].gameObject);
        Host.Frames(50);
        Assert.Equal(Ball.FRUIT_TYPE.CHANGE, LaunchBall().GetComponent<Ball>().fruit_type);
        Assert.Equal(1, Owned(Prop.PropTypes.CHANGE));
        hit = Lowest();
        Ball beside = hit.tree.right_top.GetComponent<Ball>();
        hit.setFruit((int)Ball.FRUIT_TYPE.PINK);
        beside.setFruit((int)Ball.FRUIT_TYPE.PINK);
        before = Balls();
        Shoot(ScreenPoint(hit));
        GameObject landed = BallControl._instance.launchball;
        Assert.Equal(Ball.FRUIT_TYPE.PINK, landed.GetComponent<Ball>().fruit_type);
        List<GameObject> removed = Removed(before.Concat(new[] { landed }));
        Assert.Subset(new HashSet<GameObject>(removed), new HashSet<GameObject> { hit.gameObject, beside.gameObject, landed });
        Assert.Equal((3 * 88 + 88 * removed.Count).ToString(), TextOf("Canvas/Top/Txt_Score"));
        Assert.True(Host.FramesUntil(Ready, 300));
        Assert.Equal("25", TextOf("Canvas/Top/Txt_Steps"));

        // Five more steps.
        Host.Click(row[1].gameObject);
        Host.Frame();
        Assert.Equal("30", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Equal(1, Owned(Prop.PropTypes.ADDSTEPS));
        Assert.Equal(new[] { "1", "1", "1" }, row.Select(p => p.txt_PropNums.text));
    }

    [Fact]
    public void WithNoneLeftTheBuyWindowSellsThePropForGoldAndToastsWhenGoldIsShort()
    {
        PersonSystem.LoadXmlDoc();
        foreach (Prop.PropTypes type in new[] { Prop.PropTypes.BOOM, Prop.PropTypes.ADDSTEPS, Prop.PropTypes.CHANGE })
            PersonSystem.SetProps(type, -2);   // none left of the three
        Play(1);
        UIPropItem[] row = PropRow();
        Assert.All(row, p => Assert.True(p.go_Buy.activeSelf));
        GameObject window = GameObject.Find("Canvas/UIBuyWindowInfo").GetComponent<UIBuyWindowInfo>().go_Menu;

        // A bomb for 10 gold: in the row and the save, then used as any other.
        Host.Click(row[0].gameObject);
        Assert.True(window.activeSelf);
        Assert.Equal("确定花费10金币购买道具吗？", TextOf("Canvas/UIBuyWindowInfo/Menu/Txt_Content"));
        Host.Frames(5);
        Host.Click(GameObject.Find("Canvas/UIBuyWindowInfo/Menu/Btn_Pay"));
        Assert.False(window.activeSelf);
        Assert.Equal(20, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(1, Owned(Prop.PropTypes.BOOM));
        Assert.Equal("1", row[0].txt_PropNums.text);
        Host.Click(row[0].gameObject);
        Host.Frames(50);
        Assert.Equal(Ball.FRUIT_TYPE.BOOM, LaunchBall().GetComponent<Ball>().fruit_type);
        Assert.Equal(0, Owned(Prop.PropTypes.BOOM));
        Shoot(ScreenPoint(Lowest()));
        Assert.True(Host.FramesUntil(Ready, 300));

        // Five steps for 12 gold, used at once.
        Host.Click(row[1].gameObject);
        Host.Frames(5);
        Host.Click(GameObject.Find("Canvas/UIBuyWindowInfo/Menu/Btn_Pay"));
        Assert.Equal("30", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Equal(8, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(0, Owned(Prop.PropTypes.ADDSTEPS));

        // 8 gold is short of a colour changer: a toast, nothing bought.
        Host.Click(row[2].gameObject);
        Host.Frames(5);
        Host.Click(GameObject.Find("Canvas/UIBuyWindowInfo/Menu/Btn_Pay"));
        Assert.False(window.activeSelf);
        Assert.Equal("金币不足", Host.Toasts.Last());
        Assert.Equal(8, PersonSystem.LoadMoney(Tags.JINBI));
        Assert.Equal(0, Owned(Prop.PropTypes.CHANGE));
    }

    [Fact]
    public void AddStepsRefillsThePreviewWhenFewStepsAreLeft()
    {
        Play(1);
        GameManager.Instance.GameSteps = 4;   // as after 21 shots
        Shoot(ScreenPoint(Lowest()));
        Assert.True(Host.FramesUntil(Ready, 300));
        Assert.Equal("3", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Null(nextimage.Instance.launchballs[0]);   // two previews for the two steps after this one
        Assert.NotNull(nextimage.Instance.launchballs[1]);

        Host.Click(PropRow()[1].gameObject);
        Host.Frames(50);
        Assert.Equal("8", TextOf("Canvas/Top/Txt_Steps"));
        Assert.All(nextimage.Instance.launchballs, b => Assert.NotNull(b));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("next").Length);
    }

    [Fact]
    public void ALevelOfThreeStepsQueuesTwoPreviewsBesideTheLauncherAndShootsThemInTurn()
    {
        ChangeGameData("starScore=\"600,3100,3600\" steps=\"25\"", "starScore=\"600,3100,3600\" steps=\"3\"");
        Play(1);
        Assert.Null(nextimage.Instance.launchballs[0]);
        Ball.FRUIT_TYPE next = nextimage.Instance.launchballs[2].GetComponent<Ball>().fruit_type;
        Shoot(ScreenPoint(Lowest()));
        Assert.True(Host.FramesUntil(Ready, 300));
        Assert.Equal("2", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Equal(next, LaunchBall().GetComponent<Ball>().fruit_type);
        Assert.NotNull(nextimage.Instance.launchballs[2]);
    }

    // ---- the pass ----

    [Fact]
    public void PassingFliesTheBallsBackShowsStarsPaysSilverSavesAndTheNextLevelStarts()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetLevels("3", 1);
        PersonSystem.SetLevels("4", 1);   // two levels passed: a third finishes the first task
        Play(1);
        int silver = PersonSystem.LoadMoney(Tags.YINBI);
        PassLevelOne();

        // All 61 balls burst or fell (88 each), then the 24 steps left flew back (150 each).
        Assert.Empty(Balls());
        Assert.Equal("0", TextOf("Canvas/Top/Txt_Steps"));
        Assert.Equal((61 * 88 + 24 * 150).ToString(), TextOf("Canvas/UIPassWindowInfo/Menu/Txt_Score"));
        Assert.Equal("2491", TextOf("Canvas/UIPassWindowInfo/Menu/Txt_YinBi"));   // 1000 × 8968 / 3600
        Host.Frames(200);
        Assert.All(UIPassWindowInfo.Instance.operationManager.Goes_GetStars, s => Assert.True(s.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("Levelnum"));   // raised once, however many balls flew back
        Assert.Equal(silver + 2491, PersonSystem.LoadMoney(Tags.YINBI));
        List<Level> levels = PersonSystem.LoadLevels();
        Assert.Equal(3, levels[0].StarNum);
        Assert.True(levels[1].UnLock);
        Assert.True(PersonSystem.LoadTask().Single(t => t.id == "1").isFinish);
        Assert.Equal(1, Test.Instance.TaskRewardNotGet);

        // The next-level window shows level 2's aim; its start button starts level 2 for 5 hearts.
        Host.Click(GameObject.Find("Canvas/UIPassWindowInfo/Menu/Btn_NextLevel"));
        Host.Frames(5);
        Assert.Equal("关卡2", TextOf("Canvas/UINextLevelWindowInfo/GameObject/Menu/Txt_Title"));
        Transform target = GameObject.Find("Canvas/UINextLevelWindowInfo/GameObject/Menu/Targets").transform.GetChild(0);
        Assert.Equal("PINK", target.GetComponent<Image>().sprite.name);
        Assert.Equal("6", target.Find("Image/Text").GetComponent<Text>().text);
        Host.Click(GameObject.Find("Canvas/UINextLevelWindowInfo/GameObject/Menu/Btn_Close"));
        Host.Click(GameObject.Find("Canvas/UIPassWindowInfo/Menu/Btn_NextLevel"));
        Host.Frame();
        Assert.Equal(1, GameObject.Find("Canvas/UINextLevelWindowInfo/GameObject/Menu/Targets").transform.childCount);
        int hearts = Physicalpower.heartnum;
        Host.Click(GameObject.Find("Canvas/UINextLevelWindowInfo/GameObject/Menu/StartBtn"));
        Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level2", 100));
        Host.Frame();
        Assert.Equal(hearts - 5, Physicalpower.heartnum);
        Assert.Equal("PINK", GameObject.Find("Canvas/UIAim/Aims").GetComponentInChildren<UIAimItem>().img_AimType.sprite.name);
        Assert.Equal("25", TextOf("Canvas/Top/Txt_Steps"));
    }

    [Fact]
    public void PlayAgainReopensTheLevelInTheMenuAndBackReturnsToTheMenu()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetLevels("3", 1);
        PersonSystem.SetLevels("4", 1);
        Play(1);
        PassLevelOne();
        Host.Frames(5);
        Host.Click(GameObject.Find("Canvas/UIPassWindowInfo/Menu/Btn_PlayAgain"));
        Assert.True(Host.FramesUntil(MenuLoaded, 1000));
        Host.Frames(5);
        Assert.Equal("1", TextOf("Canvas/Main/Center/Btns/Btn_Task/Img_TaskNums/Txt_TaskNums"));
        GameObject panel = GameObject.Find("Canvas/Main/Levels/LevelStart");
        Assert.NotNull(panel);
        Host.Click(panel.transform.Find("StartBtn").gameObject);
        Assert.True(Host.FramesUntil(() => SceneManager.GetActiveScene().name == "level1", 100));
        Assert.True(Host.FramesUntil(Ready, 500));

        PassLevelOne();
        Host.Frames(5);
        Host.Click(GameObject.Find("Canvas/UIPassWindowInfo/Menu/Btn_ToMain"));
        Assert.True(Host.FramesUntil(MenuLoaded, 1000));
        Assert.Null(GameObject.Find("Canvas/Main/Levels/LevelStart"));
        Assert.Equal(3, PersonSystem.LoadLevels()[0].StarNum);
    }

    [Fact]
    public void IsGameEndSpendsStepsAndPassesOnlyWithEveryAimTheOneStarScoreAndNoFailWindow()
    {
        Play(1);
        GameManager game = GameManager.Instance;
        game.Is_Game_End(false, false);   // a shot, the aim still open: a step spent, play goes on
        Assert.Equal(24, game.GameSteps);
        game.Is_Game_End(true, false);    // a prop: no step
        Assert.Equal(24, game.GameSteps);
        Assert.False(UIFailWindowInfo.Instance.Go_Menu.activeSelf);
        Assert.False(UIUsingAddStepsWindowInfo.Instance.go_Menu.activeSelf);

        game.Is_Game_End(true, true);     // time over with the aim open: failed
        Assert.True(UIFailWindowInfo.Instance.Go_Menu.activeSelf);
        UIFailWindowInfo.Instance.Hide();
        game.GameSteps = 1;
        game.Is_Game_End(false, false);   // the last step spent: the add-steps offer
        Assert.True(UIUsingAddStepsWindowInfo.Instance.go_Menu.activeSelf);
        UIUsingAddStepsWindowInfo.Instance.Hide();

        // More oranges than asked: the aim stops at zero, done.
        game.GameSteps = 10;
        UIAim.Instance.operationManager.Reduce_Aim_Balls(Ball.FRUIT_TYPE.ORANGE, 7);
        Assert.Equal(0, UIAim.Instance.datamanager.GetData()[0].aimNums);
        UIAimItem row = GameObject.Find("Canvas/UIAim/Aims").GetComponentInChildren<UIAimItem>();
        Assert.True(row.go_Complete.activeSelf);
        UIAim.Instance.show(GlobalSystem.LoadAimInfo(1));   // the panel filled anew: its row shows the count again
        Assert.True(row.go_Nums.activeSelf && !row.go_Complete.activeSelf);
        Assert.Equal("6", row.txt_Nums.text);
        UIAim.Instance.operationManager.Reduce_Aim_Balls(Ball.FRUIT_TYPE.ORANGE, 7);
        game.Score = 599;                 // short of one star
        game.Is_Game_End(true, false);
        game.Score = 600;
        UIFailWindowInfo.Instance.Show(1);
        game.Is_Game_End(true, false);    // the fail window is up
        Host.Frames(2);
        Assert.False(game.IsPass);
        UIFailWindowInfo.Instance.Hide();
        game.Is_Game_End(true, false);
        Host.Frames(2);
        Assert.True(game.IsPass);
        Assert.Equal(600 + 10 * 150, game.ScoreTwo);
    }

    [Fact]
    public void PassStarsFollowTheThresholdsAndTheSaveKeepsTheBest()
    {
        Play(1);   // stars at 600, 3100 and 3600
        int silver = PersonSystem.LoadMoney(Tags.YINBI);
        UIPassWindowInfo window = UIPassWindowInfo.Instance;
        window.Show(new Level { Name = "1", Score = 3100 });
        Host.Frames(200);
        Assert.Equal(new[] { true, true, false }, window.operationManager.Goes_GetStars.Select(s => s.activeSelf));
        Assert.True(window.operationManager.BlackStarThree.activeSelf);
        Assert.False(window.operationManager.BalckStarTwo.activeSelf);
        Assert.Equal(2, PersonSystem.LoadLevels()[0].StarNum);
        Assert.Equal(silver + 861, PersonSystem.LoadMoney(Tags.YINBI));   // 1000 × 3100 / 3600

        window.Show(new Level { Name = "1", Score = 700 });
        Host.Frames(2);
        Assert.Equal(1, window.dataManager.GetData().StarNum);
        Assert.Equal(2, PersonSystem.LoadLevels()[0].StarNum);
        window.Show(new Level { Name = "1", Score = 3600 });
        Host.Frames(2);
        Assert.Equal(3, PersonSystem.LoadLevels()[0].StarNum);
    }

    // ---- walls and camera ----

    [Fact]
    public void WallsSitAtTheCameraEdgesAndTheStaminaClockRunsInTheLevel()
    {
        PersonSystem.LoadXmlDoc();
        PersonSystem.SetLoginState();
        StartGame();
        EnterLevel(1);
        // The camera's edges on the screen the level loaded with (the oven's BtnAnimScr.Start sets
        // the screen to 540×950 in the first frame, after the walls were placed).
        float left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        float right = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        Assert.Equal(left, WallControl.Instance.LeftWall.transform.position.x, 3);
        Assert.Equal(right, WallControl.Instance.RightWall.transform.position.x, 3);
        Assert.Equal(Camera.main.orthographicSize * 0.62f, WallControl.Instance.go_TopWall.transform.localPosition.y, 3);
        Assert.True(Host.FramesUntil(Ready, 500));

        // A shot at the left edge bounces off the left wall and comes back into the screen.
        GameObject ball = LaunchBall();
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        Aim(new Vector3(0, Screen.height * 0.3f, 0));
        Host.Press(true);
        Host.Frame();
        Host.Press(false);
        Host.Frame();
        Assert.True(body.velocity.x < 0);
        float leftmost = 0;
        Assert.True(Host.FramesUntil(() =>
        {
            leftmost = System.Math.Min(leftmost, ball.transform.position.x);
            return body.velocity.x > 0;
        }, 200));
        Assert.InRange(leftmost, left, left + Ball.DIAMETER);

        // The heart clock: a second a second, minutes of 60 s; when minute 0 runs out (four minutes
        // after the last) a heart, kept for the menu.
        float seconds = Physicalpower.TimeSeconds;
        Host.Frames(50);
        Assert.Equal(seconds - 1f, Physicalpower.TimeSeconds, 2);
        Physicalpower.TimeMinute = 1;
        Physicalpower.TimeSeconds = 0.5f;
        int hearts = Physicalpower.heartnum;
        Host.Frames(30);
        Assert.Equal(hearts, Physicalpower.heartnum);
        Assert.Equal(0, Physicalpower.TimeMinute);
        Assert.InRange(Physicalpower.TimeSeconds, 59.8f, 60f);
        Physicalpower.TimeSeconds = 0.5f;   // the clock's last half second
        Host.Frames(30);
        Assert.Equal(hearts + 1, Physicalpower.heartnum);
        Assert.Equal(3, Physicalpower.TimeMinute);
        Assert.Equal(hearts + 1, PlayerPrefs.GetInt("tili"));
    }
}
