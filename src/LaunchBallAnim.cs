/*
 * Handles a ball's end-of-level exit and the level-pass check. Once GameManager reports IsPass, a
 * ball at exactly z 0 turns off both colliders, enables its Animator and drops its tag. While the
 * "Move" state plays, GameSteps drops on start frames. When the state ends, the final score is
 * computed, the progress circle is updated and the ball is destroyed. When Score equals ScoreTwo
 * and the pass menu is hidden, the pass window is shown and the stored Levelnum is raised.
 */
using UnityEngine;

public class LaunchBallAnim : MonoBehaviour
{
    public Collider2D C1;
    public Collider2D C2;

    public Animator anim;

    public string levelname;

    private static LaunchBallAnim instance;
    public static LaunchBallAnim Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
    {
        anim = GetComponent<Animator>();

        // Drops the first five characters of the scene name, so "Level12" gives "12". A shorter
        // name makes Substring throw.
        levelname = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(5);
    }


    void Update()
    {
        if (GameManager.Instance.IsPass)
        {
            //如果小球的Z轴为0 关闭碰撞器
            if (GetComponent<Transform>().position.z == 0)
            {
                C1.enabled = false;
                C2.enabled = false;

                GetComponent<Animator>().enabled = true;

                // Once untagged, the ball is no longer found by the "LaunchBall" tag lookups in
                // Bow.
                transform.tag = "Untagged";
            }
        }

        //通关条件为所有的小球都回到烤箱 一次性通关并保留当前的分数
        if (GameManager.Instance.IsPass && GameManager.Instance.Score == GameManager.Instance.ScoreTwo)
        {
            if (UIPassWindowInfo.Instance.go_Menu.activeSelf == false)
            {
                Level passedLevel = new Level();
                passedLevel.Name = levelname;
                passedLevel.Score = GameManager.Instance.ScoreTwo;

                UIPassWindowInfo.Instance.Show(passedLevel);

                // GetInt returns 0 for a missing key, so the first pass stores 1.
                PlayerPrefs.SetInt("Levelnum", PlayerPrefs.GetInt("Levelnum") + 1);
            }
        }



        if (GetComponent<Animator>().enabled == true)
        {
            UIProp.Instance.operationManager.go_Mask.SetActive(true);
           
            AnimatorStateInfo stateinfo = anim.GetCurrentAnimatorStateInfo(0);

            // The exact 0 test matches only frames on which the Move state has not advanced, so
            // GameSteps drops only then.
            if (stateinfo.normalizedTime == 0.0f && stateinfo.IsName("Move"))//跳回时
            {
                GameManager.Instance.GameSteps--;
            }
            if (stateinfo.normalizedTime >= 1.0f && stateinfo.IsName("Move"))
            {
                GameManager.Instance.CalFinalScore();
                UICircleProgress.Instance.SetData(GameManager.Instance.Score);
                // Destroy takes effect at the end of the frame, so the checks below still run.
                Destroy(gameObject);

                if (GameManager.Instance.Score == GameManager.Instance.ScoreTwo && UIPassWindowInfo.Instance.go_Menu.activeSelf == false)
                {
                    Level passedLevel = new Level();
                    passedLevel.Name = levelname;
                    passedLevel.Score = GameManager.Instance.ScoreTwo;

                    UIPassWindowInfo.Instance.Show(passedLevel);

                    // As in the pass branch above, the menu check lets only the first of the two
                    // paths, and only one ball, show the window and raise Levelnum.
                    PlayerPrefs.SetInt("Levelnum", PlayerPrefs.GetInt("Levelnum") + 1);

                }
            }
        }
    }
}
