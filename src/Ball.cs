/*
 * Keeps one fruit ball's type and sprite and handles its 2D trigger contacts. While isActive and
 * launching is allowed, Update passes the ball to BallControl each frame for touch or mouse
 * steering. On contact, OnTriggerEnter2D handles edge balls and the BOOM, CHANGE and AIM props.
 * OnTriggerExit2D attaches an ordinary launch ball by retagging it "Balls", destroying it and
 * letting BallControl build the attached ball. The needIniNew flag ties the two handlers together:
 * a prop that has already acted on enter clears it, so the exit handler and the later edge-ball
 * checks skip that ball.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球  存储水果种类
/// </summary>
public class Ball : MonoBehaviour
{
    /// <summary>
    /// Only this flag is checked here to decide whether Update hands the ball to BallControl for
    /// steering.
    /// </summary>
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public bool isTrigger;
    [HideInInspector]
    public bool isDestory;
    [HideInInspector]
    public bool isConnect;
    /// <summary>
    /// Pos and Pos_now both get the position the ball has in Start, and this class only reads them
    /// afterwards, passing both to BallControl.
    /// </summary>
    [HideInInspector]
    private Vector3 Pos;
    [HideInInspector]
    private Vector3 Pos_now;
    [HideInInspector]
    public Sprite[] BallTypes;

    /// <summary>
    /// Each value's integer is used as an index. ORANGE to TURQUOISE are 0 to 5, NUM is 6, BOOM 7,
    /// CHANGE 8, AIM 9 and AIMSCORE 10.
    /// </summary>
    public enum FRUIT_TYPE
    {
        ORANGE,PINK,PURPLE,RED,GREEN,TURQUOISE,NUM,BOOM,//NUM代表数字6,BOOM = 7   
        CHANGE,//变色果
        AIM,//四叶草
        AIMSCORE //四叶草要求的数量
    }
    /// <summary>
    /// ini_Fruits clears and rebuilds this list every time setFruit runs, so it must already be
    /// assigned.
    /// </summary>
    public List<FRUIT_TYPE> fruits;//特产列表
    public static float DIAMETER = 0.3f;
    /// <summary>
    /// With 6, Random.Range(0, 6) in setFruit() returns 0 to 5, so a random pick is always one of
    /// the six colour fruits.
    /// </summary>
    public static int NORMAL_FRUIT_NUM = 6;     //水果种类 根据级数不同而x
    /// <summary>
    /// Shared by every ball, and only used by setfruit for types that have no case of their own,
    /// such as NUM or AIMSCORE.
    /// </summary>
    public static Sprite[] fruits_sprite;   //水果种类样式
    public FRUIT_TYPE fruit_type;   //水果种类
    public static FRUIT_TYPE FRUIT_SHANZHU;//珊瑚礁种类
    /// <summary>
    /// BOOM, CHANGE, AIM and isCover only ever set this to false, and only on the balls they touch.
    /// </summary>
    public bool notWillDestory = true;//当前球的“爆炸时是否消除”属性

    /// <summary>
    /// Stays true until a prop handler clears it. After that, later enter and exit contacts skip
    /// the edge-ball checks and the exit attach.
    /// </summary>
    private bool needIniNew = true;
    /// <summary>
    /// Six neighbour slots for a ball. Any slot can be null.
    /// </summary>
    public class Tree
    {
        public GameObject left;
        public GameObject left_top;
        public GameObject left_middle;
        public GameObject right;
        public GameObject right_top;
        public GameObject right_middle;
        /// <summary>
        /// Adds each neighbour's name and a space, or a fixed label if the slot is null, in the
        /// order left, left_top, left_middle, right, right_top, right_middle.
        /// </summary>
        public  string toString()
        {
            string strbackup = string.Empty;
            if (left!=null)
            {
                strbackup = strbackup + left.name + " ";
            }
            else
            {
                strbackup = strbackup + " zuo:null";
            }
            if (left_top != null)
            {
                strbackup = strbackup + left_top.name + " ";
            }
            else
            {
                strbackup = strbackup + " zuoshang:null";
            }
            if (left_middle != null)
            {
                strbackup = strbackup + left_middle.name + " ";
            }
            else
            {
                strbackup = strbackup + " zuoxia:null";
            }
            if (right != null)
            {
                strbackup = strbackup + right.name + " ";
            }
            else
            {
                strbackup = strbackup + " you:null";
            }
            if (right_top != null)
            {
                strbackup = strbackup + right_top.name + " ";
            }
            else
            {
                strbackup = strbackup + " youshang:null";
            }
            if (right_middle != null)
            {
                strbackup = strbackup + right_middle.name + " ";
            }
            else
            {
                strbackup = strbackup + " youxia:null";
            }
            return strbackup;
        }
    }
    public Tree tree = new Tree();

    /// <summary>
    /// A ball's layer, angle and number. toString for layer 2, angle 30, number 5 gives "2 30 5".
    /// </summary>
    public struct Place
    {
        public int layer;
        public float angle;
        public int number;
        public string toString()
        {
            return layer + " " + angle + " " + number;
        }
    }
    public Place place;
    /// <summary>
    /// Takes both saved positions from where the ball starts.
    /// </summary>
    void Start()
    {
        Pos = this.transform.position;
        Pos_now = this.transform.position;
    }

    /// <summary>
    /// Copied in FixedUpdate and read in Update, so Update sees the value from the latest physics
    /// step.
    /// </summary>
    bool canLaunch;
    /// <summary>
    /// Keeps its last value when no "LaunchBall" object exists, because it is only written when one
    /// is found.
    /// </summary>
    private float z;
    void Update()
    {
        // Launching needs a launch ball at z == 0 and GameManager's animation to be finished.
        if (GameObject.FindGameObjectWithTag("LaunchBall") != null)
        {
            z = GameObject.FindGameObjectWithTag("LaunchBall").transform.position.z;
        }
        //有多种水果时使用
        if (isActive && canLaunch && z == 0 && GameManager.Instance.AniPlayEnd)
        {
            //使用触摸屏时使用
            if (Input.touchCount != 0)
            {
                // Touch input takes priority: any active touch picks the Android path, otherwise
                // the PC path runs.
                GameObject.Find("GameManager").GetComponent<BallControl>().BallControl_Android(this.gameObject, Pos, Pos_now);
            }
            else
            {
                GameObject.Find("GameManager").GetComponent<BallControl>().BallControl_PC(this.gameObject, Pos, Pos_now);
            }
        }
    }
    /// <summary>
    /// Clears Bow.ishave whenever no object is tagged "LaunchBall", for example after the launch
    /// ball is destroyed.
    /// </summary>
    void FixedUpdate()
    {
        canLaunch = UITouchToLaunch.Instance.canLaunch;
        GameObject go = GameObject.FindGameObjectWithTag("LaunchBall");
        if (go == null)
        {
            Bow.ishave = false;
        }
    }
    /// <summary>
    /// Enter handling runs in three steps: the out-of-bounds check, the edge-ball attach while
    /// needIniNew is true, then the behaviour for the ball's own fruit type.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Destroyball")
        {
            // Unity's Destroy waits until the end of the frame, so the rest of this handler still
            // runs on this object.
            Destroy(this.gameObject);
            if (tag == "LaunchBall")//中央球（上层瞄准器）
            {
                Bow.Instance.IniLaunchBallFruitType = this.GetComponent<Ball>().fruit_type.ToString();
                Debug.Log("击中" + this.GetComponent<Ball>().fruit_type.ToString());
                nextimage.Instance.Trigger = false;
                // The mask stays on for BOOM and CHANGE launch balls. These are the two types that
                // spawn a replacement ball below.
                if (GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().fruit_type != Ball.FRUIT_TYPE.BOOM && GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().fruit_type != Ball.FRUIT_TYPE.CHANGE)
                {
                    UIProp.Instance.operationManager.go_Mask.SetActive(false);
                }
            }
        }

        // An edge ball becomes part of the cluster when it touches the centre or an attached ball.
        // For a "Balls" target the parent transform is passed, so the new ball joins the same
        // parent.
        if (needIniNew)
        {
            #region case1中央以及边接球接触    即触碰两次就消除
            if (tag == "AroundBall" && collision.tag == "Center")//边缘球  
            {
                this.tag = "Balls";
                Destroy(this.gameObject);
                GameObject.Find("GameManager").GetComponent<BallControl>().
                    ini_TriggerExit_Aroundball(this.gameObject, collision.gameObject, collision.transform);
            }
            //中央球和边缘球触发触发
            if (tag == "AroundBall" && collision.tag == "Balls")
            {
                this.tag = "Balls";
                Destroy(this.gameObject);
                GameObject.Find("GameManager").GetComponent<BallControl>().ini_TriggerExit_Aroundball(this.gameObject, collision.gameObject, collision.transform.parent);
            }
            #endregion

            // Runs on every enter contact while needIniNew is true, whether or not a branch above
            // matched.
            GameObject.Find("GameManager").GetComponent<BallControl>().isWork = false;
            //停止操纵球只和center和balls触发
        }
        
        // Colour and NUM fruits do nothing here. Only BOOM, CHANGE and AIM have contact behaviour.
        switch (fruit_type)
        {
            case FRUIT_TYPE.ORANGE:
                break;
            case FRUIT_TYPE.PINK:
                break;
            case FRUIT_TYPE.PURPLE:
                break;
            case FRUIT_TYPE.RED:
                break;
            case FRUIT_TYPE.GREEN:
                break;
            case FRUIT_TYPE.TURQUOISE:
                break;
            case FRUIT_TYPE.NUM:
                break;
            case FRUIT_TYPE.BOOM:
                #region 炸弹道具
                //碰撞检测
                if (tag == "LaunchBall")
                {
                    // A bomb only acts when the launch ball hits an attached ball or the centre.
                    if (collision.tag == "Balls" || collision.tag == "Center")
                    {
                        tag = "Balls";
                        Destroy(this.gameObject);
                        Debug.Log("碰到炸弹");
                        if (collision.tag == "Balls")
                        {
                            // The struck ball is marked first, so the removal steps below treat it
                            // the same as the spawned ball.
                            collision.GetComponent<Ball>().notWillDestory = false;
                        }
                        //创建炸弹发射球
                        GameObject redprefab = Resources.Load<GameObject>("Prefabs/RedBall");
                        GameObject red = GameObject.Instantiate(redprefab);
                        //红色球发射球位置调整
                        red.transform.position = GameObject.Find("GameManager").GetComponent<BallControl>().CaseTriggerToPosition(this.gameObject, collision.gameObject, red);
                        // The spawned ball is parented to the struck object itself. CHANGE parents
                        // to the struck object's parent instead.
                        red.transform.parent = collision.transform;

                        red.transform.rotation = new Quaternion(0, 0, 0, 0);
                        // Copies BOOM (7), which setfruit shows as BallTypes[6].
                        red.GetComponent<Ball>().setFruit((int)GetComponent<Ball>().fruit_type);
                        
                        red.GetComponent<Ball>().notWillDestory = false;
                        //遍历要销毁的球，使得它的周围小球失去可销毁条件
                        Transform[] trans = red.GetComponentsInChildren<Transform>();
                        // Every child tagged "Trigger" on the spawned ball is passed to isCover,
                        // which clears notWillDestory on the attached balls that overlap it.
                        for (int i = 0; i < trans.Length; i++)
                        {
                            if (trans[i].tag == "Trigger")
                            {
                                isCover(trans[i]);
                            }
                        }
                        // BallControl runs its steps in this order: remove marked balls, destroy
                        // around the spawned ball, reset connections, rebuild neighbour trees.
                        BallControl._instance.DestoryNeeded();//销毁函数
                        BallControl._instance.DoDestory(red);
                        BallControl._instance.RessetIsConnected();
                        BallControl._instance.setTree();

                        //消除后，游戏逻辑变化
                        BallControl._instance.asd -= 88;
                        // After the 88 is taken off, the score and progress ring are refreshed
                        // from BallControl's total, and GameManager checks for the end of the
                        // game.
                        GameManager.Instance.Score = BallControl._instance.asd;
                        UICircleProgress.Instance.SetData(BallControl._instance.asd);
                        GameManager.Instance.Is_Game_End(true, false);
                        // Clearing the flag stops OnTriggerExit2D from attaching this destroyed
                        // launch ball a second time.
                        needIniNew = false;
                    }
                   
                }
                #endregion
                break;
            case FRUIT_TYPE.CHANGE:
                #region 变身道具    （炸弹水果不能变成四叶草）
                    //如果是变身道具，新建生成变身道具再delete
                    if (tag == "LaunchBall" && collision.tag == "Balls")
                    {
                        // Unlike BOOM, nothing is removed here. The spawned ball goes to
                        // BallControl as its launchball with isCheck and isProp set, so
                        // BallControl handles what happens next.
                        tag = "Balls";
                        Destroy(this.gameObject);
                        Debug.Log("碰到变色果");
                        //创建新的发射球
                        GameObject redprefab = Resources.Load<GameObject>("Prefabs/RedBall");
                        GameObject red = GameObject.Instantiate(redprefab);
                        //红色球发射球位置调整

                        red.transform.position = GameObject.Find("GameManager").GetComponent<BallControl>().CaseTriggerToPosition(this.gameObject, collision.gameObject, red);
                        red.transform.parent = collision.transform.parent;
                        red.transform.rotation = new Quaternion(0, 0, 0, 0);
                        // Hitting an AIM ball marks both balls and leaves the spawned ball with
                        // the prefab's fruit. Any other target's fruit type is copied.
                        switch (collision.GetComponent<Ball>().fruit_type)
                        {
                            case FRUIT_TYPE.AIM:
                                red.GetComponent<Ball>().notWillDestory = false;
                                collision.GetComponent<Ball>().notWillDestory = false;
                                break;
                            default:
                                red.GetComponent<Ball>().setFruit((int)collision.GetComponent<Ball>().fruit_type);
                                break;
                        }

                        //遍历要销毁的球，使得它的周围小球失去可销毁条件
                        Transform[] trans = red.GetComponentsInChildren<Transform>();
                        for (int i = 0; i < trans.Length; i++)
                        {
                            if (trans[i].tag == "Trigger")
                            {
                                BallControl._instance.isCover(trans[i]);
                            }
                        }

                        BallControl._instance.launchball = red;
                        BallControl._instance.isCheck = true;
                        BallControl._instance.isProp = true;

                        //碰撞后禁止标准变色流程
                        needIniNew = false;
                    }
                    //如果是变身道具，新建生成变身道具再delete
                    else if (tag == "LaunchBall" && collision.tag == "Center")
                    {
                        // Hitting the centre works the same way as hitting a ball, except that a
                        // non-AIM target gives the spawned ball a random colour instead of a
                        // copied one.
                        tag = "Balls";
                        Destroy(this.gameObject);
                        Debug.Log("碰到变色果");
                        //创建新的发射球
                        GameObject redprefab = Resources.Load<GameObject>("Prefabs/RedBall");
                        GameObject red = GameObject.Instantiate(redprefab);
                        //红色球发射球位置调整
                        red.transform.position = GameObject.Find("GameManager").GetComponent<BallControl>().CaseTriggerToPosition(this.gameObject, collision.gameObject, red);
                        red.transform.parent = collision.transform.parent;
                        red.transform.rotation = new Quaternion(0, 0, 0, 0);
                        switch (collision.GetComponent<Ball>().fruit_type)
                        {
                            case FRUIT_TYPE.AIM:
                                red.GetComponent<Ball>().notWillDestory = false;
                                collision.GetComponent<Ball>().notWillDestory = false;
                                break;
                            default:
                                red.GetComponent<Ball>().setFruit();
                                break;
                        }

                        //遍历要销毁的球，使得它的周围小球失去可销毁条件
                        Transform[] trans = red.GetComponentsInChildren<Transform>();
                        for (int i = 0; i < trans.Length; i++)
                        {
                            if (trans[i].tag == "Trigger")
                            {
                                BallControl._instance.isCover(trans[i]);
                            }
                        }

                        BallControl._instance.launchball = red;
                        BallControl._instance.isCheck = true;
                        BallControl._instance.isProp = true;

                        //碰撞后禁止标准变色流程
                        needIniNew = false;
                    }

                    #endregion
                break;
            case FRUIT_TYPE.AIM:
                #region 四叶草道具 主要是防止四叶草掉落 
                // Handled on the struck AIM ball, not the launch ball. Both balls are marked and
                // the score is refreshed without any deduction.
                if (collision.tag == "LaunchBall" && tag == "Balls")
                {
                    Debug.Log("击中Aim");
                    notWillDestory = false;
                    collision.GetComponent<Ball>().notWillDestory = false;
                    GameManager.Instance.Score = BallControl._instance.asd;
                    UICircleProgress.Instance.SetData(BallControl._instance.asd);
                    GameManager.Instance.Is_Game_End(true, false);
                    needIniNew = false;
                }
                #endregion
                break;
            default:
                break;
        }
    }
    //遍历该场景下所有可销毁的小球，使得它们的周围小球都失去消除条件
    public void isCover(Transform child)
    {
        // The 0.01 radius only catches colliders lying almost on the trigger's position.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(child.position, 0.01f);
        foreach (Collider2D col in colliders)
        {
            if (col.tag == "Balls")
            {
                col.GetComponent<Ball>().notWillDestory = false;
            }
        }
    }
    /// <summary>
    /// An ordinary launch ball attaches when it leaves the centre or a ball, not when it enters.
    /// Prop launch balls have cleared needIniNew on enter and skip this.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (needIniNew)
        {
            #region case1结束触发中央球接触
            if (tag == "LaunchBall" && collision.tag == "Center")
            {
                this.tag = "Balls";
                Destroy(this.gameObject);
                GameObject.Find("GameManager").GetComponent<BallControl>().
                    ini_TriggerExit_ball(this.gameObject, collision.gameObject, collision.transform);
                // Runs after BallControl has built the attached ball. It may refill the edge
                // launch balls.
                AddAroundBalls();
                if (Sound.Instance.PlayVideo)
                {
                    Sound.Instance.Play("发射接触");
                }
            }
            #endregion
            #region case2结束触发和发射球触发
            if (tag == "LaunchBall" && collision.tag == "Balls")
            {
                this.tag = "Balls";
                Destroy(this.gameObject);
                GameObject.Find("GameManager").GetComponent<BallControl>().
                    ini_TriggerExit_ball(this.gameObject, collision.gameObject, collision.transform.parent);
                AddAroundBalls();
                if (Sound.Instance.PlayVideo)
                {
                    Sound.Instance.Play("发射接触");
                }
            }
            #endregion

            // As on enter, this runs on every exit contact while the flag is true.
            GameObject.Find("GameManager").GetComponent<BallControl>().isWork = false;
        }
    }

    /// <summary>
    /// 增加
    /// </summary>
    private void AddAroundBalls()
    {
		// When the step count reaches zero or below, the edge launch balls are set up first and
		// then Reset.
		if(AroundLaunchBalls.Instance.steps_Add_AroundLaunchBalls <= 0)
        {
            AroundLaunchBalls.Instance.IniAroundLaunchBalls();
            AroundLaunchBalls.Instance.Reset();
        }

    }

    /// <summary>
    /// 改变水果种类（外部调用）
    /// </summary>
    public void setFruit()
    {
        // Rebuilds fruits, then picks a random colour fruit from 0 to NORMAL_FRUIT_NUM - 1.
        ini_Fruits();
        setfruit(UnityEngine.Random.Range(0, NORMAL_FRUIT_NUM));
    }

    /// <summary>
    /// 设置指定水果（外部调用）
    /// </summary>
    /// <param name="sel"></param>
    public void setFruit(int sel)
    {
        // Also rebuilds fruits. sel goes straight to setfruit without a range check.
        ini_Fruits();
        setfruit(sel);
    }
    /// <summary>
    /// 设置水果（内部使用）
    /// </summary>
    /// <param name="sel">水果种类</param>
    public void setfruit(int sel)
    {
        // Any int is cast, even one outside the enum. Such values reach the default branch.
        fruit_type = (FRUIT_TYPE)sel;
        switch (fruit_type)
        {
            case FRUIT_TYPE.ORANGE:
                GetComponent<SpriteRenderer>().sprite = BallTypes[0];
                break;
            case FRUIT_TYPE.PINK:
                GetComponent<SpriteRenderer>().sprite = BallTypes[1];
                break;
            case FRUIT_TYPE.PURPLE:
                GetComponent<SpriteRenderer>().sprite = BallTypes[2];
                break;
            case FRUIT_TYPE.RED:
                GetComponent<SpriteRenderer>().sprite = BallTypes[3];
                break;
            case FRUIT_TYPE.GREEN:
                GetComponent<SpriteRenderer>().sprite = BallTypes[4];
                break;
            case FRUIT_TYPE.TURQUOISE:
                GetComponent<SpriteRenderer>().sprite = BallTypes[5];
                break;
            // BOOM, CHANGE and AIM use BallTypes indices 6, 7 and 8, one below their enum values,
            // so BallTypes needs at least nine entries.
            case FRUIT_TYPE.BOOM:
                GetComponent<SpriteRenderer>().sprite = BallTypes[6];
                break;
            case FRUIT_TYPE.CHANGE:
                GetComponent<SpriteRenderer>().sprite = BallTypes[7];
                break;
            case FRUIT_TYPE.AIM:
                GetComponent<SpriteRenderer>().sprite = BallTypes[8];
                break;
            default:
                // NUM, AIMSCORE or any other value reads fruits_sprite at that index if it is in
                // range, otherwise it only logs. For example, sel 10 uses fruits_sprite[10] only
                // when the array has 11 or more entries.
                if ((int)fruit_type >= 0 && ((int)fruit_type) < Ball.fruits_sprite.Length)
                {
                    GetComponent<SpriteRenderer>().sprite = Ball.fruits_sprite[(int)fruit_type];
                }
                else
                {
                    Debug.Log("something wromg");
                }
                break;
        }
    }
    void ini_Fruits()
    {
        // With NORMAL_FRUIT_NUM 6 the list becomes ORANGE through TURQUOISE. With 0 it stays
        // empty.
        fruits.Clear();
        for (int i = 0; i < NORMAL_FRUIT_NUM; i++)
        {
            fruits.Add((FRUIT_TYPE)i);
        }
    }
}
