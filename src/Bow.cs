/*
 * Keeps one launch ball ready at x 0, one Ball.DIAMETER above kong. Setting the public static
 * ishave to false asks Update for one new ball. If nextimage.Instance.ChangeZ is set, Update
 * creates it at z 0, enables the aim line and clears ChangeZ. Otherwise it creates it at z -100
 * with the line disabled. In both cases it applies a fruit from a type name, sets the tag, zero
 * gravity and the bouncy material, then sets ishave back to true. TransformBombMat,
 * TransformChangeMat and transformmat replace the current "LaunchBall" object with a fresh one at
 * z 0.
 */
using UnityEngine;

public class Bow : MonoBehaviour
{
    private static Bow instance;

    public static Bow Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    #region 发射小球
  

    /// <summary>
    /// Static and set true in Start, so no ball is made until something sets it false.
    /// </summary>
    public static bool ishave;//判断小球是否生成
    public GameObject kong;
    public GameObject lunch;
    public string ReadyLaunchBall;

    public GameObject launchball = null;
    public string IniLaunchBallFruitType;
    // Start is called before the first frame update
    void Start()
    {
        ishave = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (ishave == false)
        {
            //生成发射小球的位置
            if (nextimage.Instance.ChangeZ)
            {
                launchball = Instantiate(lunch, new Vector3(0, kong.transform.position.y + Ball.DIAMETER, 0), Quaternion.identity);
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
                // Clearing the flag here means only this one spawn goes to z 0. Later spawns use z
                // -100 until ChangeZ is set again.
                nextimage.Instance.ChangeZ = false;
                if (IniLaunchBallFruitType != null)
                {
                    Debug.Log(IniLaunchBallFruitType);
                    // The name must match a FRUIT_TYPE member exactly, or Enum.Parse throws. The
                    // parsed member is cast to int for setFruit.
                    launchball.GetComponent<Ball>().setFruit((int)(Ball.FRUIT_TYPE)System.Enum.Parse(typeof(Ball.FRUIT_TYPE), IniLaunchBallFruitType));
                }
            }
            else
            {
                launchball = Instantiate(lunch, new Vector3(0, kong.transform.position.y + Ball.DIAMETER, -100), Quaternion.identity);
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
                // With no ReadyLaunchBall name, setFruit is not called on the new ball.
                if (ReadyLaunchBall != null)
                {
                    launchball.GetComponent<Ball>().setFruit((int)(Ball.FRUIT_TYPE)System.Enum.Parse(typeof(Ball.FRUIT_TYPE), ReadyLaunchBall));
                }
            }

            launchball.GetComponent<Ball>().isActive = true;
            launchball.tag = "LaunchBall";
            // Zero gravity keeps the ball in place at its spawn point.
            launchball.GetComponent<Rigidbody2D>().gravityScale = 0;//设置引力为0

            launchball.GetComponent<Rigidbody2D>().sharedMaterial = Resources.Load<PhysicsMaterial2D>("Physics Materials/Bouncyness");

            // Resetting the flag stops a new ball from being created on every frame.
            ishave = true;
        }
    }

    /// <summary>
    /// Replaces the current ball with one whose fruit comes from setFruit() with no argument. The
    /// aim line is always turned on.
    /// </summary>
    void transformmat()
    {
        GameObject go = GameObject.FindGameObjectWithTag("LaunchBall");
        // This requires an object tagged LaunchBall to exist. Destroy takes effect at the end of
        // the frame, so the old and new balls share the tag until then.
        Destroy(go.gameObject);
        GameObject newgo = Instantiate(lunch, new Vector3(0, kong.transform.position.y + Ball.DIAMETER, 0), Quaternion.identity);
        newgo.GetComponent<Ball>().isActive = true;
        newgo.GetComponent<Ball>().setFruit();
        newgo.tag = "LaunchBall";
        newgo.GetComponent<Rigidbody2D>().gravityScale = 0;//设置引力为0
        GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
    }

    public void TransformBombMat()
    {
        GameObject go = GameObject.FindGameObjectWithTag("LaunchBall");
        Destroy(go.gameObject);
        GameObject newgo = Instantiate(lunch, new Vector3(0, kong.transform.position.y + Ball.DIAMETER, 0), Quaternion.identity);
        newgo.GetComponent<Ball>().isActive = true;
        // The sprite and fruit_type are set directly rather than through setFruit. Unlike Update,
        // no physics material is assigned.
        newgo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Props/BOOMS");
        newgo.GetComponent<Ball>().fruit_type = Ball.FRUIT_TYPE.BOOM;
        newgo.tag = "LaunchBall";
        newgo.GetComponent<Rigidbody2D>().gravityScale = 0;//设置引力为0
        GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
    }

    public void TransformChangeMat()
    {
        GameObject go = GameObject.FindGameObjectWithTag("LaunchBall");
        Destroy(go.gameObject);
        GameObject newgo = Instantiate(lunch, new Vector3(0, kong.transform.position.y + Ball.DIAMETER, 0), Quaternion.identity);
        newgo.GetComponent<Ball>().isActive = true;
        // The same replacement as TransformBombMat, but using the CHANGES sprite and the CHANGE
        // type.
        newgo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Props/CHANGES");
        newgo.GetComponent<Ball>().fruit_type = Ball.FRUIT_TYPE.CHANGE;
        newgo.tag = "LaunchBall";
        newgo.GetComponent<Rigidbody2D>().gravityScale = 0;//设置引力为0
        GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
    }
    #endregion
}
