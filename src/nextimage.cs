/*
 * Manages the queue of upcoming balls. launchballs holds previews in slots 0 to 2 at the
 * go_NextBalls anchors, and slot 2 is the next ball to load. After a shot, while Bow.ishave is
 * false, Update spawns a ball into slot 0 and sets movement flags. These slide each preview one
 * slot right and carry slot 2 toward the launcher. Once the flags for the current GameSteps clear,
 * Bow's launch ball takes slot 2's fruit and the array shifts. A prop (isUseProps) runs the
 * reverse, sliding previews left and sending the launch ball back to slot 2. With three steps or
 * fewer, fewer slots are used and separate branches handle them.
 */
using UnityEngine;

public class nextimage : MonoBehaviour
{
    private static nextimage instance;
    public GameObject LAUNCHBALL;
    /// <summary>
    /// Preview slots 0 to 2; slot 2 is next to load into Bow's launch ball, and the low-step
    /// branches leave slots null.
    /// </summary>
    public GameObject[] launchballs;
    public Camera theCamera;
    public float distance;
    /// <summary>
    /// Anchor of each slot; a sliding ball stops once its x reaches the anchor's x.
    /// </summary>
    public Transform[] go_NextBalls;
    public int GameSteps;
    /// <summary>
    /// Set by ShowAll when it gives a ball to slot 2; it slides launchballs[2] right onto that
    /// anchor.
    /// </summary>
    private bool iniToThree;
    /// <summary>
    /// Ball being carried into slot 1, usually the former slot 0 ball; it becomes launchballs[1]
    /// when the shift finishes.
    /// </summary>
    private GameObject temp;
    public bool isMove;
    public bool ChangeZ;
    /// <summary>
    /// While true and GameSteps is above 1, the next Update fills the slots once and clears it.
    /// </summary>
    public bool BeginIni = true ;
    /// <summary>
    /// When false, the next post-shot Update moves nothing, sets it back to true and raises
    /// ChangeZ.
    /// </summary>
    public bool Trigger = true;
    public bool UseAddSteps;
    public bool isUseProps;
    /// <summary>
    /// Movement flags: 0 slides slot 0's ball onto its anchor, 1 slides temp to slot 1, 2 slides
    /// slot 1's ball to slot 2, and 3 carries slot 2's ball to the launch point.
    /// </summary>
    private bool[] boolMoveBalls = new bool[4];
    private float speed = 2f;
    /// <summary>
    /// Fruit name of the ball a prop removed from slot 0; the next refill recreates that fruit,
    /// then clears it.
    /// </summary>
    public string temp_left_launchball = string.Empty;
    /// <summary>
    /// Copy of the launch ball that a prop sends back to slot 2.
    /// </summary>
    private GameObject temp_right_launchball;
    /// <summary>
    /// Prop slides in progress: slot 1 to 0, slot 2 to 1, and launch ball to 2. Each stop flag
    /// below records one finished slide, and the final shift waits for the ones the current
    /// GameSteps needs.
    /// </summary>
    private bool OnetoZero;
    private bool TwotoOne;
    private bool LaunchtoTwo;
    private bool stopOnetoZero;
    private bool stopTwotoOne;
    private bool stopLaunchtoTwo;

    #region UnityMethord

    public static nextimage Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // aspect times orthographicSize is half the camera's visible width in world units.
        distance = theCamera.aspect * theCamera.orthographicSize;
    }

    public void ShowAll()
    {
        // Fills empty slots from the top down. Each empty slot gets a new ball spawned on slot 0's
        // anchor and flagged to slide there. Slot 0 is cleared and the method calls itself until
        // slot 0 keeps its own ball. With all slots empty, slot 2 is filled first, then slot 1,
        // then slot 0.
        for (int i = launchballs.Length - 1; i >= 0; i--)
        {
            if (launchballs[i] == null)
            {
                Debug.Log("ini a new daifashe " + i);
                launchballs[0] = Instantiate(LAUNCHBALL, go_NextBalls[0].position, Quaternion.identity);
                launchballs[0].GetComponent<Ball>().setFruit();
                launchballs[0].tag = "next";
                launchballs[0].transform.GetComponent<CircleCollider2D>().enabled = false;
                launchballs[0].transform.localScale = new Vector3(launchballs[0].transform.localScale.x * 0.8f, launchballs[0].transform.localScale.y * 0.8f, 0);
                boolMoveBalls[0] = true;
                if (i != 0)
                {
                    launchballs[i] = launchballs[0];
                    // Slot 2 slides by iniToThree, while boolMoveBalls[1] moves temp, so temp is
                    // pointed at the slot 1 ball.
                    if (i == 2)
                    {
                        iniToThree = true;
                    }
                    else
                    {
                        boolMoveBalls[i] = true;
                    }
                    if (i == 1)
                    {
                        temp = launchballs[i];
                    }
                    launchballs[0] = null;

                    ShowAll();
                }
            }
        }
    }

    private void Update()
    {
        if (GameManager.Instance.IsPass)
        {
            // Once the level is passed, previews slide three times faster, 6 instead of 2 units
            // per second.
            speed = 6f;
        }
        GameSteps = GameManager.Instance.GameSteps;
        if (BeginIni && GameSteps > 1)
        {
            Debug.Log("ini");
            // With 3 steps or fewer, only slots 4 - GameSteps and up are filled: 2 steps fill slot
            // 2, and 3 steps fill slots 1 and 2.
            if (GameSteps <= 3)
            {
                for (int i = 4 - GameSteps; i < Tags.PREPARED_LAUNCHBALLS; i++)
                {
                    launchballs[i] = Instantiate(LAUNCHBALL, go_NextBalls[i].position, Quaternion.identity);
                    launchballs[i].GetComponent<Ball>().setFruit();
                    launchballs[i].tag = "next";
                    launchballs[i].transform.GetComponent<CircleCollider2D>().enabled = false;
                    launchballs[i].transform.localScale = new Vector3(launchballs[i].transform.localScale.x * 0.8f, launchballs[i].transform.localScale.y * 0.8f, 0);
                }

                // Slot 2 is set to 0.9 of the prefab's scale, above the 0.8 of other previews, and
                // the bow is given its fruit name.
                launchballs[2].transform.localScale = new Vector3(LAUNCHBALL.transform.localScale.x * 0.9f, LAUNCHBALL.transform.localScale.y * 0.9f, 0);
                GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall =
                    launchballs[2].GetComponent<Ball>().fruit_type.ToString();

                // On level 1 the launch ball is set to fruit 3 with setFruit(3).
                if (PlayerPrefs.GetInt("Levelnum") == 1)
                {
                    GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().setFruit(3);
                }
            }
            else if (GameSteps > 3)
            {
                for (int i = 0; i < Tags.PREPARED_LAUNCHBALLS; i++)
                {
                    launchballs[i] = Instantiate(LAUNCHBALL, go_NextBalls[i].position, Quaternion.identity);
					launchballs[i].GetComponent<Ball>().setFruit();
                    launchballs[i].tag = "next";
                    launchballs[i].transform.GetComponent<CircleCollider2D>().enabled = false;
                    launchballs[i].transform.localScale = new Vector3(launchballs[i].transform.localScale.x * 0.8f, launchballs[i].transform.localScale.y * 0.8f, 0);
                }

                launchballs[2].transform.localScale = new Vector3(LAUNCHBALL.transform.localScale.x * 0.9f, LAUNCHBALL.transform.localScale.y * 0.9f, 0);
                // With the add-steps prop, the launch ball is moved to z 0 and setFruit() is
                // called on it again.
                if (UseAddSteps)
                {
                    GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Transform>().position = new Vector3(GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Transform>().position.x, GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Transform>().position.y, 0);
                    GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().setFruit();
                }
                GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall =
                   launchballs[2].GetComponent<Ball>().fruit_type.ToString();

                if (PlayerPrefs.GetInt("Levelnum") == 1)
                {
                    GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().setFruit(3);
                }
            }
            BeginIni = false;
        }
        else if (!Bow.ishave)
        {//发射物体已经被发射，过渡的时间
            // Runs on each Update while Bow.ishave is false; a true Trigger chooses the moves for
            // the current step count.
            if (Trigger)
            {//是否击中小球命中
                if (GameSteps <= 3)
                {
                    // One step carries only slot 2 to the launcher; two steps also move slot 1 up;
                    // three steps also move the slot 0 ball, held in temp, to slot 1. None of
                    // these spawn a ball.
                    switch (GameSteps)
                    {
                        case 1:
                            Debug.Log("111111");
                            boolMoveBalls[3] = true;
                            isMove = true;
                            break;
                        case 2:
                            Debug.Log("222222");
                            boolMoveBalls[2] = boolMoveBalls[3] = true;
                            isMove = true;
                            break;
                        case 3:
                            if (launchballs[0] != null)
                            {
                                temp = launchballs[0];
                            }
                            boolMoveBalls[1] = boolMoveBalls[2] = boolMoveBalls[3] = true;
                            isMove = true;
                            break;
                    }
                }
                else if (launchballs.Length < Tags.PREPARED_LAUNCHBALLS)
                {
                    Debug.Log("使用添加步数的道具");
                    for (int i = 0; i < Tags.PREPARED_LAUNCHBALLS; i++)
                    {
                        Debug.Log(launchballs.Length + " " + launchballs[0].activeSelf);
                        Destroy(launchballs[i]);
                        launchballs[i] = Instantiate(LAUNCHBALL, go_NextBalls[i].position, Quaternion.identity);
						launchballs[i].GetComponent<Ball>().setFruit();
                        launchballs[i].tag = "next";
                        launchballs[i].transform.GetComponent<CircleCollider2D>().enabled = false;
                        launchballs[i].transform.localScale = new Vector3(launchballs[i].transform.localScale.x * 0.8f, launchballs[i].transform.localScale.y * 0.8f, 0);
                    }
                }
                else
                {//正常情况，发射了小球之后 剩下四个球，补出第一个球
                    Debug.Log("OOOOOO");
                    // The old slot 0 ball goes to temp and a new ball N takes slot 0, so with [A,
                    // B, C] all four flags slide N, A, B and C one place toward the launcher.
                    temp = launchballs[0];
                    launchballs[0] = Instantiate(LAUNCHBALL, go_NextBalls[0].position, Quaternion.identity);
                    // A fruit saved by a prop is rebuilt from its name with Enum.Parse and then
                    // cleared, so later refills call setFruit() without it.
                    if (temp_left_launchball == string.Empty || temp_left_launchball == null)
                    {
						launchballs[0].GetComponent<Ball>().setFruit();
                    }
                    else
                    {
						launchballs[0].GetComponent<Ball>().setFruit((int)(Ball.FRUIT_TYPE)
                            System.Enum.Parse(typeof(Ball.FRUIT_TYPE), temp_left_launchball));
                        temp_left_launchball = string.Empty;
                    }
                    launchballs[0].tag = "next";
                    launchballs[0].transform.GetComponent<CircleCollider2D>().enabled = false;
                    launchballs[0].transform.localScale = new Vector3(launchballs[0].transform.localScale.x * 0.8f, launchballs[0].transform.localScale.y * 0.8f, 0);
                    boolMoveBalls[0] = boolMoveBalls[1] = boolMoveBalls[2] = boolMoveBalls[3] = true;
                    isMove = true;
                }
            }
            else
            {
                Debug.Log("未击中小球");
                // A false Trigger is consumed without moving or spawning any ball.
                Trigger = true;
                ChangeZ = true;
            }
        }

        if (boolMoveBalls[0])
        {
            Debug.Log("move to one" + launchballs[0].name);
            // A new ball starts on the slot 0 anchor, so this flag clears after its first step
            // past the anchor.
            launchballs[0].transform.Translate(Vector3.right * speed * Time.deltaTime);
            Debug.Log(launchballs[0].transform.position + "    " + go_NextBalls[0].transform.position);
            if ((launchballs[0].transform.position - go_NextBalls[0].transform.position).x >= 0)
            {
                boolMoveBalls[0] = false;
            }
        }

        if (boolMoveBalls[1])
        {
            // temp is the ball on its way into slot 1; it is carried until its x reaches the slot
            // 1 anchor.
            temp.transform.Translate(Vector3.right * speed * Time.deltaTime);
            if ((temp.transform.position - go_NextBalls[1].transform.position).x >= 0)
            {
                boolMoveBalls[1] = false;
            }
        }
        if (boolMoveBalls[2])
        {
            launchballs[1].transform.Translate(Vector3.right * speed * Time.deltaTime);
            if ((launchballs[1].transform.position - go_NextBalls[2].transform.position).x >= 0)
            {
                boolMoveBalls[2] = false;
            }
        }
        if (iniToThree)
        {
            launchballs[2].transform.Translate(Vector3.right * speed * Time.deltaTime);
            if ((launchballs[2].transform.position - go_NextBalls[2].transform.position).x >= 0)
            {
                iniToThree = false;
            }
        }
        if (boolMoveBalls[3])
        {
            // Moves along the direction from slot 2's anchor to the launch point, at x 0 and one
            // ball diameter above Bow's kong, and stops once x reaches 0.
            launchballs[2].transform.Translate((new Vector3(0, Bow.Instance.kong.transform.position.y + Ball.DIAMETER, 0) - go_NextBalls[2].transform.position).normalized * speed * Time.deltaTime);
            if ((launchballs[2].transform.position - new Vector3(0, Bow.Instance.kong.transform.position.y + Ball.DIAMETER, 0)).x >= 0)
            {
                boolMoveBalls[3] = false;
            }
        }

        // Each end branch waits for the flags its step count set. It then loads slot 2's fruit
        // into Bow's launch ball, sets its z to 0 and hides the mask. It turns the line renderer
        // on unless the level is passed, destroys the slot 2 preview and shifts the array toward
        // slot 2.
        if (GameSteps == 3 && !boolMoveBalls[1] && !boolMoveBalls[2] && !boolMoveBalls[3] && isMove)
        {
            GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall = launchballs[2].GetComponent<Ball>().fruit_type.ToString();
            Bow.Instance.launchball.GetComponent<Ball>().setfruit((int)launchballs[2].GetComponent<Ball>().fruit_type);
            Bow.Instance.launchball.transform.position = new Vector3(Bow.Instance.launchball.transform.position.x, Bow.Instance.launchball.transform.position.y, 0f);
            UIProp.Instance.operationManager.go_Mask.SetActive(false);
            if (GameManager.Instance.IsPass)
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
            }
            else
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
            }

            Destroy(launchballs[2]);
            // With 3 steps, slot 1's ball moves to slot 2 and the former slot 0 ball to slot 1,
            // leaving slot 0 empty.
            launchballs[2] = launchballs[1];
            launchballs[1] = launchballs[0];
            launchballs[0] = null;

            isMove = false;
        }
        else if (GameSteps == 2 && !boolMoveBalls[2] && !boolMoveBalls[3] && isMove)
        {
            GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall = launchballs[2].GetComponent<Ball>().fruit_type.ToString();
            Bow.Instance.launchball.GetComponent<Ball>().setfruit((int)launchballs[2].GetComponent<Ball>().fruit_type);
            Bow.Instance.launchball.transform.position = new Vector3(Bow.Instance.launchball.transform.position.x, Bow.Instance.launchball.transform.position.y, 0f);
            UIProp.Instance.operationManager.go_Mask.SetActive(false);
            if (GameManager.Instance.IsPass)
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
            }
            else
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
            }
            Destroy(launchballs[2]);
            launchballs[2] = launchballs[1];
            // With 2 steps, only the ball now in slot 2 remains.
            launchballs[1] = null;
            isMove = false;
        }
        else if (GameSteps == 1 && !boolMoveBalls[3] && isMove)
        {
            GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall = launchballs[2].GetComponent<Ball>().fruit_type.ToString();
            Bow.Instance.launchball.GetComponent<Ball>().setfruit((int)launchballs[2].GetComponent<Ball>().fruit_type);
            Bow.Instance.launchball.transform.position = new Vector3(Bow.Instance.launchball.transform.position.x, Bow.Instance.launchball.transform.position.y, 0f);
            UIProp.Instance.operationManager.go_Mask.SetActive(false);
            if (GameManager.Instance.IsPass)
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
            }
            else
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
            }
            Destroy(launchballs[2]);
            // With 1 step, the last preview is used and slot 2 is emptied.
            launchballs[2] = null;
            isMove = false;
        }

        else if (!boolMoveBalls[1] && !boolMoveBalls[2] && !boolMoveBalls[3] && !boolMoveBalls[0] && isMove )
        {
            Debug.Log(boolMoveBalls[1] + " " + boolMoveBalls[2] + " " + boolMoveBalls[3] + " " + boolMoveBalls[0]+launchballs[2].GetComponent<Ball>().fruit_type.ToString());
            GameObject.Find("Launch").GetComponent<Bow>().ReadyLaunchBall =
                launchballs[2].GetComponent<Ball>().fruit_type.ToString();
            Bow.Instance.launchball.GetComponent<Ball>().setfruit((int)launchballs[2].GetComponent<Ball>().fruit_type);
            Bow.Instance.launchball.transform.position = new Vector3(Bow.Instance.launchball.transform.position.x, Bow.Instance.launchball.transform.position.y, 0f);
            UIProp.Instance.operationManager.go_Mask.SetActive(false);
            if (GameManager.Instance.IsPass)
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
            }
            else
            {
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
            }
            Destroy(launchballs[2]);
            launchballs[2] = launchballs[1];
            launchballs[1] = temp;

            isMove = false;
        }

        // A prop steps the row back one place; with more than 3 steps, slot 0's fruit is kept so
        // the next refill brings it back.
        if (isUseProps)
        {
            Debug.Log("i am here");
            if (GameSteps > 3)
            {
                temp_left_launchball = launchballs[0].GetComponent<Ball>().fruit_type.ToString();
                Debug.Log((launchballs[0].GetComponent<Ball>().fruit_type.ToString()) + launchballs[1].GetComponent<Ball>().fruit_type.ToString() + launchballs[2].GetComponent<Ball>().fruit_type.ToString());
            }
            if (launchballs[0] != null)
            {
                Destroy(launchballs[0]);
            }
            if (launchballs[1] != null)
            {
                Debug.Log("start 1-0");
                OnetoZero = true;
            }
            if (launchballs[2] != null)
            {
                Debug.Log("start 2-1");
                TwotoOne = true;
            }
            if (GameObject.FindGameObjectWithTag("LaunchBall") != null)
            {
                LaunchtoTwo = true;
                // Destroy takes effect at the end of the frame, so the lookups below still return
                // the launch ball whose position and fruit the copy takes.
                Destroy(GameObject.FindGameObjectWithTag("LaunchBall"));
                temp_right_launchball = Instantiate(LAUNCHBALL, GameObject.FindGameObjectWithTag("LaunchBall").transform.position, Quaternion.identity);
                temp_right_launchball.GetComponent<Ball>().setFruit((int)GameObject.FindGameObjectWithTag("LaunchBall").GetComponent<Ball>().fruit_type);
                temp_right_launchball.tag = "next";
                temp_right_launchball.transform.GetComponent<CircleCollider2D>().enabled = false;
                // The copy gets preview settings: tag next, no collider and the 0.9 scale used for
                // slot 2.
                temp_right_launchball.transform.localScale = new Vector3(temp_right_launchball.transform.localScale.x * 0.9f, temp_right_launchball.transform.localScale.y * 0.9f, 0);
            }
            isUseProps = false;
        }

        if (OnetoZero)
        {
            // Slides left until its x is at or past slot 0's anchor, then records the finished
            // slide.
            launchballs[1].transform.Translate(Vector3.left * speed * Time.deltaTime);
            if ((go_NextBalls[0].transform.position - launchballs[1].transform.position).x >= 0)
            {
                Debug.Log("stop1-0");
                OnetoZero = false;
                stopOnetoZero = true;
            }
        }
        if (TwotoOne)
        {
            launchballs[2].transform.Translate(Vector3.left * speed * Time.deltaTime);
            if ((go_NextBalls[1].transform.position - launchballs[2].transform.position).x >= 0)
            {
                Debug.Log("stop2-1");
                TwotoOne = false;
                stopTwotoOne = true;
            }
        }
        if (LaunchtoTwo)
        {
            // Moves along the direction from the launch point to slot 2's anchor, the reverse of
            // flag 3, until x reaches that anchor.
            temp_right_launchball.transform.Translate((go_NextBalls[2].transform.position - new Vector3(0, Bow.Instance.kong.transform.position.y + Ball.DIAMETER, 0)).normalized * speed * Time.deltaTime);
            if ((go_NextBalls[2].transform.position - temp_right_launchball.transform.position).x >= 0)
            {
                Debug.Log("stop3-2");
                LaunchtoTwo = false;
                stopLaunchtoTwo = true;
            }
        }
        // Once all three slides finish, [A, B, C] with launch ball L becomes [B, C, copy of L];
        // when more than 3 steps remained, A's fruit waits in temp_left_launchball.
        if (stopOnetoZero && stopTwotoOne && stopLaunchtoTwo && GameSteps >= 3)
        {
            launchballs[0] = launchballs[1];
            launchballs[1] = launchballs[2];
            launchballs[2] = temp_right_launchball;
            stopOnetoZero = false;
            stopTwotoOne = false;
            stopLaunchtoTwo = false;
        }
        else if (stopTwotoOne && stopLaunchtoTwo && GameSteps == 2)
        {
            launchballs[1] = launchballs[2];
            launchballs[2] = temp_right_launchball;
            stopTwotoOne = false;
            stopLaunchtoTwo = false;
        }
        else if (stopLaunchtoTwo && GameSteps == 1)
        {
            launchballs[2] = temp_right_launchball;
            stopLaunchtoTwo = false;
        }

    }

    #endregion UnityMethord

    #region Method

    #endregion Method
}
