/*
 * Builds the opening board of a ball game. Start reads the chosen level number from PlayerPrefs,
 * passes that level's aim, star-score and step data to the UI and the game manager, then lays
 * balls out in hexagonal rings around center[0]. Each layout method walks rings 1 to length and
 * computes the six corner positions of a ring. It can also fill positions along the sides between
 * neighbouring corners, asking BallControl to create each ball. Numbered levels clear BallList,
 * record every ball they create in it, and then let IniAimBall turn random recorded balls into aim
 * balls. The two special modes use create, which records nothing, and BallControl.setTree runs
 * last whatever layout was built.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapControl : MonoBehaviour
{
    /// <summary>
    /// Receives the GameObject returned for each ball built by create_1 to create_30; create adds
    /// nothing here. IniAimBall draws its random indices from this list, so the list must hold only
    /// the current layout's balls. That is why Reset runs before every numbered layout.
    /// </summary>
    public List<GameObject> BallList = new List<GameObject>();
    /// <summary>
    /// Static, so other code can read the current level without a reference to this component.
    /// Start overwrites it from the saved value, and it also picks the switch branch below.
    /// </summary>
    public static int Level;
    /// <summary>
    /// Only element 0 is read, so the array must hold at least one object or the indexing throws.
    /// Its x and y are the origin of every ring, and its transform is passed to every BallControl
    /// factory call.
    /// </summary>
    public GameObject[] center;       //中心点

    //一起游戏开始，创建完地图
    private void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent. 0 matches none of the numbered
        // cases, so unless one of the Tags mode constants equals 0, a missing value lands in the
        // default branch and no balls are built.
        Level = PlayerPrefs.GetInt("Levelnum");
        Debug.Log("当前选中的是第" + Level + "关");
        // UIAim receives the result of this LoadAimInfo call, and each numbered case below makes a
        // second call to feed IniAimBall.
        UIAim.Instance.show(GlobalSystem.LoadAimInfo(Level));
        Debug.Log("传参");
        // The same array reference goes to both the game manager and the circular progress
        // display, so both work from identical star thresholds.
        int[] starScores = GlobalSystem.LoadStarScores(Level);
        GameManager.Instance.SetStarScore(starScores);
        UICircleProgress.Instance.SetData(starScores);
 
        // The step budget is set before any balls exist and does not depend on which branch below
        // runs.
        GameManager.Instance.GameSteps = GlobalSystem.LoadSteps(Level);

        // C# requires switch labels to be distinct constants, so Tags.LEVEL_GAME_ENDLESS and
        // Tags.LEVEL_GAME_ROBPOINT are compile-time constants that differ from each other and from
        // 1 to 30. Every branch passes length 4, which gives rings 1 to 4.
        switch (Level)
        {
            case Tags.LEVEL_GAME_ENDLESS:
                Debug.Log("欢迎来到无尽模式");
                // Both special modes build the full 60-ball hexagon through create, which neither
                // clears nor fills BallList. No IniAimBall call follows, so these modes get no aim
                // balls from this class.
                create(4, center[0]); 
                break;
            case Tags.LEVEL_GAME_ROBPOINT:
                Debug.Log("欢迎来到抢分模式");
                // Same layout as the endless branch; only the log message differs.
                create(4, center[0]);
                break;
            case 1:
                // Clearing first keeps BallList indices tied to this layout alone. Because the
                // field is public, Unity serializes it, so it may already hold entries set on the
                // component in the scene.
                Reset();
                // Each numbered level has its own create_N method. All of them share create_1's
                // ring geometry and differ only in which corners and side slots they fill and
                // which BallControl factory they call.
                create_1(4, center[0]);
                // Must come after the create_N call, because IniAimBall picks indices in BallList;
                // before it, the list would be empty.
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 2:
                Reset();
                create_2(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 3:
                Reset();
                create_3(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 4:
                Reset();
                create_4(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 5:
                Reset();
                create_5(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 6:
                Reset();
                create_6(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 7:
                Reset();
                create_7(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 8:
                Reset();
                create_8(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 9:
                Reset();
                create_9(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 10:
                Reset();
                create_10(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 11:
                Reset();
                create_11(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 12:
                Reset();
                create_12(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 13:
                Reset();
                create_13(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 14:
                Reset();
                create_14(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 15:
                Reset();
                create_15(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 16:
                Reset();
                create_16(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 17:
                Reset();
                create_17(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 18:
                Reset();
                create_18(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 19:
                Reset();
                create_19(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 20:
                Reset();
                create_20(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 21:
                Reset();
                create_21(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 22:
                Reset();
                create_22(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 23:
                Reset();
                create_23(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 24:
                Reset();
                create_24(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 25:
                Reset();
                create_25(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 26:
                Reset();
                create_26(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 27:
                Reset();
                create_27(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 28:
                Reset();
                create_28(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 29:
                Reset();
                create_29(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            case 30:
                Reset();
                create_30(4, center[0]);
                IniAimBall(GlobalSystem.LoadAimInfo(Level));
                break;
            // Any other level value builds nothing, yet setTree below still runs.
            default:
                break;
        }
        // Runs once the switch has finished, after every branch including default, where no balls
        // were built. GetComponent returns null when this object has no BallControl, and the call
        // would then throw NullReferenceException. The same holds for every
        // GetComponent<BallControl>() call in the layout methods.
        GetComponent<BallControl>().setTree();
	}

    /// <summary>
    /// Full hexagon. Ring i gets 6 corners plus i-1 balls on each of its 6 sides, 6i balls in all,
    /// so length 4 gives 6+12+18+24 = 60. Every ball comes from ini_start_ball_with_fruits and is
    /// recorded in BallList.
    /// </summary>
    public void create_1(int length, GameObject center)
    {
        // Ring index i starts at 1, so ring 1 sits one spacing (Ball.DIAMETER * Tags.JIANGE) from
        // the center, and no ball is placed on the center itself.
        for (int i = 1; i <= length; i++)
        {
            // A fresh corner array for each ring. The side-filling loop below reads these corners,
            // so they must be computed first.
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                // Angles step by 60 degrees; the next line converts them to radians as (angle /
                // 180) * PI.
                float tempAngle = (60 * j);
                // Sin drives x and Cos drives y, so angle 0 is straight above the center and
                // angles grow clockwise with y pointing up. With r = i * DIAMETER * JIANGE, j = 1
                // (60°) gives (cx + 0.866r, cy + 0.5r) and j = 3 (180°) gives (cx, cy - r). z is
                // always 0.
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                // Corner balls pass the float angle, step 0 and corner index j. The returned
                // GameObject is what BallList stores.
                BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(pos[j], i, tempAngle, 0, center.transform, j));
            }
            // Ring 1's sides have no interior slots, so side filling starts at ring 2.
            if (i > 1)
            {
                for (int y = 0; y < 6; y++)
                {
                    // Wraps the last corner back to the first: y = 5 gives m = 0, which closes the
                    // ring.
                    int m = (y + 1) % 6;
                    // Unit direction along side y. Scaling it by the spacing places balls at fixed
                    // distances whatever the ring's size.
                    var diradd = Vector3.Normalize(pos[m] - pos[y]);
                    // A regular hexagon's side equals its radius i * DIAMETER * JIANGE, so step x
                    // = i would land exactly on corner m. Stopping at x < i avoids a duplicate
                    // there. For example, ring 3 gets x = 1 and 2 on each side, 12 edge balls.
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[y];
                        // Edge balls pass the side's start angle y * 60 as an int, their step x
                        // along the side and the side index y. Each ball is therefore described by
                        // ring, side and step.
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, y * 60, x, center.transform, y));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same corners as create_1, but side filling starts at step 2, which leaves the slot next to
    /// each starting corner empty. Ring 2 gets no edge balls, ring 3 one per side and ring 4 two
    /// per side, for 24 + 0 + 6 + 12 = 42 balls.
    /// </summary>
    public void create_2(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(pos[j], i, tempAngle, 0, center.transform, j));
            }
            if (i > 1)
            {
                for (int y = 0; y < 6; y++)
                {
                    int m = (y + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[y]);
                    // Starting at x = 2 instead of 1 is what empties the first slot after each
                    // corner; for i = 2 the loop does not run at all.
                    for (int x = 2; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[y];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, y * 60, x, center.transform, y));
                    }
                }
            }
        }

    }

    /// <summary>
    /// All 24 corners use the fruit factory. Only ring 4 gets its sides filled, and those 18 balls
    /// come from ini_start_ball, giving 42 balls.
    /// </summary>
    public void create_3(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(pos[j], i, tempAngle, 0, center.transform, j));
            }
            // With length 4 only ring 4 passes this test, so rings 2 and 3 keep just their
            // corners.
            if (i > 3)
            {
                for (int y = 0; y < 6; y++)
                {
                    int m = (y + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[y]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[y];
                        // Unlike the corner call above, edge balls here go through ini_start_ball
                        // and pass 0 rather than x as the step argument.
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, y * 60, 0, center.transform));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners only: six spokes of 4 balls, 24 balls in all, all from ini_start_ball. The angle
    /// passed, j * 60, equals tempAngle.
    /// </summary>
    public void create_4(int length, GameObject center)
    {

        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
        }
    }

    /// <summary>
    /// All 24 corners come from ini_start_ball. Only ring 4 has side balls, and only at odd steps.
    /// </summary>
    public void create_5(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 3)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    // x advances by 2, so ring 4 gets steps 1 and 3 on each side and skips step 2.
                    // That adds 12 fruit balls, 36 in the layout.
                    for (int x = 1; x < i; x += 2)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// All corners, plus every other side filled completely.
    /// </summary>
    public void create_6(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 0)
            {
                // j += 2 visits only sides 0→1, 2→3 and 4→5, so each ring alternates full and
                // empty sides. Ring 2 gets 3, ring 3 gets 6 and ring 4 gets 9 edge balls, 42 in
                // total with the 24 corners; ring 1's inner loop needs x < 1 and adds none.
                for (int j = 0; j < 6; j += 2)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves out the top (j = 0) and bottom (j = 3) corners of every ring and fills only the two
    /// vertical sides. That gives 16 corners and 2 + 4 + 6 = 12 edge balls, 28 in all.
    /// </summary>
    public void create_7(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            // The loop starts at j = 1 and skips j = 3, so pos[0] and pos[3] keep their default
            // (0,0,0). The side loop below never reads them.
            for (int j = 1; j < 6; j++)
            {
                if(j!=3)
                {
                    float tempAngle = (60 * j);
                    pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                            center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 1)
            {
                // j takes the values 1 and 4. Corners 1 and 2 (60° and 120°) share the same x, as
                // do corners 4 and 5, so these are the right and left vertical sides.
                for (int j = 1; j < 6; j += 3)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// All corners come from ini_start_ball. Sides are filled only on ring 3, giving 24 corners
    /// plus 12 fruit edge balls, 36 in all.
    /// </summary>
    public void create_8(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            // With length 4, only i = 3 satisfies both parts of this test.
            if (i > 2&&i!=4)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skips the top corner on every ring and the bottom corner on ring 3, and fills sides 1 to 4,
    /// which leaves the two sides meeting at the top empty. Ring 3 has no edge balls. Counts per
    /// ring are 5, 5 + 4, 4 and 5 + 12, 35 in all.
    /// </summary>
    public void create_9(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            // pos[0] is never computed. The side loop never starts at side 0 and stops before side
            // 5→0, so that slot is never read.
            for (int j = 1; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if(j==3)
                {
                    // Ring 3 loses its bottom corner (180°).
                    if(i!=3)
                    {
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                    }
                }
                else
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));  
            }
            if (i > 1)
            {
                for (int j = 1; j < 5; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        // Ring 3 adds no edge balls. The check sits inside the x loop, so that
                        // loop still runs and simply places nothing.
                        if(i!=3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// All 24 corners. Every side except 0→1 (upper right) and 3→4 (lower left) is filled, adding 4
    /// + 8 + 12 = 24 fruit edge balls, 48 in all.
    /// </summary>
    public void create_10(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 1; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        // The side is tested at each step, so side 3 still loops but adds nothing.
                        if(j!=3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corner 5 (300°) is left out of every ring, and pos[5] keeps its default value. Sides 0→1 and
    /// 3→4 are filled, giving 20 corners and 2 + 4 + 6 = 12 edge balls, 32 in all.
    /// </summary>
    public void create_11(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 5; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                // j runs 0 then 3, so the side end m is 1 or 4 and never reaches the uncomputed
                // pos[5].
                for (int j = 0; j < 5; j += 3)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if(j!=4)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners 2 (120°) and 5 (300°) are left out, but their positions are still computed because
    /// ring 4's sides use them as endpoints. Ring 4 fills sides 1, 2, 4 and 5 with 12 plain balls,
    /// for 16 + 12 = 28.
    /// </summary>
    public void create_12(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                // pos[j] is already stored above this test, so skipping the ball does not change
                // any side direction.
                if (j!=2&&j!=5)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 3)
            {
                for (int j = 1; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if(j!=3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners 1 and 2 are skipped on every ring. Sides 4→5 and 5→0 are filled from ring 2 outward,
    /// giving 16 corners plus 2 + 4 + 6 = 12 fruit balls, 28 in all.
    /// </summary>
    public void create_13(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (j != 1 && j != 2)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 4; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners 1 and 5 are skipped. Only ring 4 fills sides 2→3 and 3→4, 3 balls each, for 16 + 6 =
    /// 22 balls.
    /// </summary>
    public void create_14(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (j != 1 && j != 5)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 3)
            {
                for (int j = 2; j < 4; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same corners as create_12 (no corners 2 and 5), but sides 1, 2, 4 and 5 are filled on rings
    /// 2 to 4. That gives 16 corners and 4 + 8 + 12 = 24 plain edge balls, 40 in all.
    /// </summary>
    public void create_15(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (j != 2 && j != 5)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 1; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (j != 3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Only corners 0, 2 and 4 are placed, and only the sides that start at the skipped corners
    /// (1→2, 3→4, 5→0) are filled. Each filled side therefore runs from an empty corner to a placed
    /// one. Counts: 12 corners and 3 + 6 + 9 = 18 edge balls, 30 in all.
    /// </summary>
    public void create_16(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (j != 3&&j!=1&&j!=5)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 1; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (j != 4&&j!=2)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Corners 0, 2 and 4 on every ring, with every side filled from ring 2 outward. That gives 12
    /// corners and 6 + 12 + 18 = 36 plain edge balls, 48 in all.
    /// </summary>
    public void create_17(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                if (j != 3&&j!=5&&j!=1)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i>1)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like create_17, except ring 3 gets no edge balls: 12 corners and 6 + 18 = 24 edge balls, 36
    /// in all.
    /// </summary>
    public void create_18(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                if (j != 3 && j != 5 && j != 1)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (i != 3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like create_18, except only ring 1 drops corners 1, 3 and 5, while rings 2 to 4 keep all
    /// six. That gives 3 + 18 = 21 corners and 24 edge balls, 45 in all.
    /// </summary>
    public void create_19(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (i == 1)
                {
                    if (j != 3 && j != 5 && j != 1)
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
                else
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (i != 3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners 0, 2 and 4 only, with corner 0 also missing on ring 2. Sides 0, 2, 3 and 5 are
    /// filled from ring 2 outward, giving 11 corners and 4 + 8 + 12 = 24 edge balls, 35 in all.
    /// </summary>
    public void create_20(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                // Without braces the else pairs with the inner if (j == 0), so the outer test
                // still gates both paths. Corners 2 and 4 are always placed, and corner 0 on every
                // ring except ring 2.
                if (j != 3 && j != 5 && j != 1)
                    if (j == 0)
                    {
                        if (i != 2)
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                    } else
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (j != 1&&j!=4)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners 2 and 4 are skipped. Rings 3 and 4 get every side filled, 12 + 18 = 30 edge balls,
    /// plus 16 corners, 46 in all.
    /// </summary>
    public void create_21(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                if (j != 4 && j != 2)
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 2)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                    }
                }
            }
        }
    }


    /// <summary>
    /// All corners. Ring 2 has no edge balls, ring 3 fills every side except 2→3 and 3→4, and ring
    /// 4 fills all sides. Counts: 24 corners and 8 + 18 = 26 edge balls, 50 in all.
    /// </summary>
    public void create_22(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 1)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if(i!=2)
                        {
                            if (i == 3)
                            {
                                if (j != 3&&j!=2)
                                {
                                    var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                                    BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                                }
                            } else
                            {
                                var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                                BallList.Add(GetComponent<BallControl>().ini_start_ball(addpos, i, j * 60, 0, center.transform));
                            }
                        }   
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds only length - 1 rings, so with 4 it stops at ring 3. That gives 18 corners plus 6
    /// fruit edge balls on ring 3, 24 in all.
    /// </summary>
    public void create_23(int length, GameObject center)
    {
        for (int i = 1; i <= length-1; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 2)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    // The bound x * 2 < i keeps the doubled offset short of the next corner. With
                    // i = 3 only x = 1 qualifies, so one ball sits two spacings from each corner.
                    for (int x = 1; x * 2 < i; x++)
                    {
                        // Edge balls step twice the usual spacing, so only every other edge slot
                        // from the corner is used, short of the next corner.
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE *x*2 + pos[j];
                        // The step argument is x, not the doubled offset, so a ring-3 ball two
                        // spacings along its side reports step 1.
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// All corners. Rings 3 and 4 fill sides 1, 2, 4 and 5 with 8 + 12 = 20 fruit balls, 44 in all.
    /// </summary>
    public void create_24(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);

                BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
            }
            if (i > 2)
            {
                for (int j = 1; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if(j!=3)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ring 2 keeps only corner 2 (120°), and the other rings keep all six. Every side on rings 3
    /// and 4 is filled, giving 19 corners and 12 + 18 = 30 edge balls, 49 in all.
    /// </summary>
    public void create_25(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (j == 2)
                {
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
                else
                {
                    if(i!=2)
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if(i>2)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Corners are placed on rings 1, 2 and 4; the i != 5 test only matters for a length of 5 or
    /// more. Sides 0→1, 2→3 and 4→5 are filled on rings 3 and 4, so ring 3 consists only of edge
    /// balls. Counts: 18 corners and 6 + 9 = 15 edge balls, 33 in all.
    /// </summary>
    public void create_26(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                // Ring 3's positions are still computed even though its corners are skipped,
                // because the side loop starts from them.
                if (i!=3&&i!=5)
                {
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 2)
            {
                for (int j = 0; j < 6; j+=2)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if( j != 0&&i==4&&j!=1)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        } else
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Same corners as create_26, with every side on rings 3 and 4 filled. That gives 18 corners
    /// and 12 + 18 = 30 edge balls, 48 in all; ring 3 is a ring of side balls without its six
    /// corners.
    /// </summary>
    public void create_27(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (i != 3 && i != 5)
                {
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 2)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners on rings 1 to 3 only. Rings 3 and 4 fill sides 0→1, 2→3 and 4→5, so ring 4 is three
    /// filled sides with no corners. Counts: 18 corners and 6 + 9 = 15 edge balls, 33 in all.
    /// </summary>
    public void create_28(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if(i!=4)
                {
                    BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 2)
            {
                for (int j = 0; j < 6; j+=2)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                        BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                    }
                }
            }

        }
    }

    /// <summary>
    /// Ring 1 keeps corners 1, 3 and 5, rings 2 and 3 keep all six, and ring 4 keeps none. Only
    /// ring 4 gets side balls, on every side, giving 15 corners and 18 edge balls, 33 in all.
    /// </summary>
    public void create_29(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (i != 4)
                {
                    if (i == 1)
                    {
                        if (j != 0 && j != 2 && j != 4)
                        {
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                        }
                    } else
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 3)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if(j!=7)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Corners as in create_29. Ring 4 fills sides 0, 2, 3 and 5 but not 1→2 or 4→5, giving 15
    /// corners and 12 edge balls, 27 in all.
    /// </summary>
    public void create_30(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                if (i != 4)
                {
                    if (i == 1)
                    {
                        if (j != 0 && j != 2 && j != 4)
                        {
                            BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                        }
                    }
                    else
                        BallList.Add(GetComponent<BallControl>().ini_start_ball(pos[j], i, j * 60, 0, center.transform));
                }
            }
            if (i > 3)
            {
                for (int j = 0; j < 6; j++)
                {
                    int m = (j + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[j]);
                    for (int x = 1; x < i; x++)
                    {
                        if (j != 1&&j!=4)
                        {
                            var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[j];
                            BallList.Add(GetComponent<BallControl>().ini_start_ball_with_fruits(addpos, i, j * 60, x, center.transform, j));
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Builds the full 60-ball hexagon like create_1, but through ini_start_ball and without
    /// storing anything in BallList. IniAimBall therefore cannot reach these balls.
    /// </summary>
    public void create(int length, GameObject center)
    {
        for (int i = 1; i <= length; i++)
        {
            Vector3[] pos = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                float tempAngle = (60 * j);
                pos[j] = new Vector3(center.transform.position.x + Mathf.Sin((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE,
                        center.transform.position.y + Mathf.Cos((tempAngle / 180f) * Mathf.PI) * i * Ball.DIAMETER * Tags.JIANGE, 0);
                // The returned GameObject is discarded.
                GetComponent<BallControl>().ini_start_ball(pos[j], i, tempAngle, 0, center.transform);
            }
            if (i > 1)
            {
                for (int y = 0; y < 6; y++)
                {
                    int m = (y + 1) % 6;
                    var diradd = Vector3.Normalize(pos[m] - pos[y]);
                    for (int x = 1; x < i; x++)
                    {
                        var addpos = diradd * Ball.DIAMETER * Tags.JIANGE * x + pos[y];
                        // Unlike the numbered layouts that use ini_start_ball for side balls, this
                        // passes the step x rather than 0.
                        GetComponent<BallControl>().ini_start_ball(addpos, i, y * 60, x, center.transform);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties BallList from the last index down. It only drops the references and leaves the ball
    /// objects themselves untouched. Removing at the current last index never shifts the remaining
    /// elements.
    /// </summary>
    private void Reset()
    {
        for (int i = BallList.Count - 1; i >= 0; i--)
        {
            BallList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Walks the level's aim list and acts only on entries of type AIM; every other type, and the
    /// default branch, does nothing here. For an AIM entry it picks aimNums distinct indices into
    /// BallList and turns those balls into aim balls.
    /// </summary>
    private void IniAimBall(List<Aim> aimLists)
    {
        for (int i = 0; i < aimLists.Count; i++)
        {
            switch (aimLists[i].aimType)
            {
                case Ball.FRUIT_TYPE.ORANGE:
                    break;
                case Ball.FRUIT_TYPE.PINK:

                    break;
                case Ball.FRUIT_TYPE.PURPLE:

                    break;
                case Ball.FRUIT_TYPE.RED:

                    break;
                case Ball.FRUIT_TYPE.GREEN:

                    break;
                case Ball.FRUIT_TYPE.TURQUOISE:

                    break;
                case Ball.FRUIT_TYPE.NUM:

                    break;
                case Ball.FRUIT_TYPE.BOOM:
                    break;
                // Each AIM entry draws its own fresh index set, so two AIM entries can pick the
                // same ball.
                case Ball.FRUIT_TYPE.AIM:
                    // The non-generic ArrayList stores boxed ints, which is why the indices are
                    // cast back with (int) when they are used.
                    System.Collections.ArrayList _tempNums = new System.Collections.ArrayList();
                    // Keeps drawing until aimNums distinct indices are collected. The loop can
                    // finish only if aimNums is at most BallList.Count; with 28 balls and aimNums
                    // 3, for example, it stops after three distinct draws however many repeats
                    // occur.
                    while (_tempNums.Count < aimLists[i].aimNums)
                    {
                        // The int overload of Random.Range excludes its maximum, so indices run
                        // from 0 to Count - 1.
                        int _tempNum = Random.Range(0, BallList.Count);
                        Debug.Log("range"+_tempNum);
                        // Repeated draws are discarded, so no ball is marked twice within one
                        // entry and the count means distinct balls.
                        if (!_tempNums.Contains(_tempNum))
                            _tempNums.Add(_tempNum);
                    }
                    for (int j = 0; j < _tempNums.Count; j++)
                    {
                        // Marks the ball through setfruit(9), then sets its fruit_type to AIM;
                        // both lines act on the Ball component fetched from the same list entry.
                        BallList[(int)_tempNums[j]].GetComponent<Ball>().setfruit(9);
                        BallList[(int)_tempNums[j]].GetComponent<Ball>().fruit_type = Ball.FRUIT_TYPE.AIM;
                    }
                    break;
                default:
                    break;
            }
        }
    }

}
