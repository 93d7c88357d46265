/*
 * Keeps one level's running state: steps left, score, star thresholds and goals, with the first
 * instance reachable through Instance. Update redraws the step label every frame and handles
 * Escape. A first press opens the pause window and starts a one-second countdown, and a second
 * press inside it saves power and quits. Is_Game_End checks the goals from UIAim and then marks a
 * pass, offers extra steps or shows the fail window. PassLevel reports the star count and loads
 * the next level scene, so SetStarScore must fill the thresholds before either of these compares
 * scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake assigns this; later GameManagers leave it unchanged and are not
    /// destroyed.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Length of the window in which a second Escape quits; it counts down only while fading is
    /// true.
    /// </summary>
    private float timer = 1.0f;//返回计时器
    public List<Ball.FRUIT_TYPE> AimFruitTypes;
    public List<int> AimFruitNums;
    public int GameSteps=0;
    public int Score = 0;
    public int Score_to_OneStar;//得一星的分数
    public int Score_to_TwoStar;//得两星的分数
    public int Score_to_ThreeStar;//得三星的分数
    public bool AniPlayEnd = false;//动画播放结束
    public bool IsPass = false;//是否通关
    public Text txt_Steps;
    public Text txt_LevelInfo;
    public string levelname;
    /// <summary>
    /// Zero means no Escape is pending; the time stored on the first press is only compared against
    /// zero.
    /// </summary>
    private float StartFadingTimep;
    private bool fading = false;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Drops the first five characters of the scene name, so "level12" gives "12"; the
        // int.Parse calls below throw if the rest is not numeric.
        levelname = SceneManager.GetActiveScene().name.Substring(5);
        txt_LevelInfo.text = "第" + levelname + "关";
        UIProp.Instance.Show(PersonSystem.LoadProps());
    }

    // Update is called once per frame
    void Update()
    {
        txt_Steps.text = GameSteps + "";
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log(timer);
            if (StartFadingTimep == 0)
            {
                Debug.Log("show");
                StartFadingTimep = Time.time;
                ShowUIStopWindow();
                fading = true;
            }
            else 
            {
                // On a second press inside the window, the heart count, exit time and remaining
                // timer minutes and seconds are saved before quitting.
                PersonSystem.SetPower(new Power() { Num = Physicalpower.heartnum,LastExit = System.DateTime.Now.ToString(),residueMins = Physicalpower.TimeMinute,residueSecs = Physicalpower.TimeSeconds });
                UnityEngine.Application.Quit();
            }    
        }
        if (fading )
        {
            // For example, a press at t and another at t+0.5 quits, while a press at t+1.2 reopens
            // the pause window, because the state was reset at about t+1.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Debug.Log("重置");
                StartFadingTimep = 0;
                fading = false;
                timer = 1.0f;
                return;
            }
        }
    }

    /// <summary>
    /// 游戏开始按钮点击事件
    /// </summary>
    public void StartButtonOnclick() 
    {
    }

    /// <summary>
    /// 通关判定函数
    /// </summary>
    /// <param name="isProp">是否道具引起检测</param>
    /// <param name="isFinash">是否消完消除场上全部消除类元素</param>
    public void Is_Game_End(bool isProp,bool isFinash)
    {//传进来的参数如果不是道具步数不减
        // A prop-triggered check does not use up a step.
        if (!isProp)
        {
            GameSteps--;
        }
        bool isPassAllAim = false;
        List<Aim> listAims = UIAim.Instance.datamanager.GetData();
        // With no goals, every goal counts as met, and passing depends only on the one-star score.
        if (listAims.Count==0)
        {
            isPassAllAim = true;
        }
        if (listAims.Count >= 1)
        {
            bool[] isPassArray = new bool[listAims.Count];
            for (int i = 0; i < listAims.Count;i++)
            {
                Debug.Log(listAims[i].aimType+ "   " + listAims[i].aimScore + "    " + listAims[i].aimNums);
                // A score goal is met once Score reaches aimScore; any other goal is met only when
                // its aimNums is zero.
                if (listAims[i].aimType == Ball.FRUIT_TYPE.AIMSCORE)
                {
                    Debug.Log(listAims[i].aimScore + " xxxxxxxxxxx "+Score);
                    if (Score >=listAims[i].aimScore)
                    {
                        isPassArray[i] = true;
                    }
                    else
                    {
                        isPassArray[i] = false;
                    }
                }else if (listAims[i].aimNums == 0)
                {
                    isPassArray[i] = true;
                }
                else
                {
                    isPassArray[i] = false;
                }
            }
            // The first unmet goal makes the result false and stops the loop, so the result is
            // true only when all entries are true.
            for (int i = 0; i < isPassArray.Length; i++)
            {
                if (!isPassArray[i])
                {
                    isPassAllAim = false;
                    break;
                }
                else
                {
                    isPassAllAim = true;
                }
            }
        }
        

        // The pass is checked before step exhaustion, so meeting the goals on the last step passes
        // instead of offering more steps; the pass is also blocked while the fail window's Go_Menu
        // is active.
        if (isPassAllAim && Score >= Instance.Score_to_OneStar&&!UIFailWindowInfo.Instance.Go_Menu.activeSelf)
        {
            Debug.Log(Score);
            Debug.Log("过关");
            UICircleProgress.Instance.SetData(Score);
            // Adds a per-step bonus for each step left; for example, Score 1000 with 5 steps gives
            // 1000 + 5 × the bonus.
            ScoreTwo = Score + GameSteps * Tags.EVERY_GAMESTEPS_SCORE;
            // IsPass becomes true only when the coroutine resumes, not within this call.
            StartCoroutine(ShowUIPass(0));
            UITime.Instance.start = false;
        }
        else if (GameSteps <= 0)
        {
            // Steps are used up and goals are unmet: this offers the owned add-steps props for
            // this level.
            UIUsingAddStepsWindowInfo.Instance.Show(PersonSystem.LoadOneProps(Prop.PropTypes.ADDSTEPS), int.Parse(levelname), 1);
        }
        else if (isFinash && !isPassAllAim)
        {
            // Steps remain, but the board is finished without meeting the goals.
            UIFailWindowInfo.Instance.Show(int.Parse(levelname));
        }
    }
    /// <summary>
    /// 计算最终得分 在给定分数上加150分
    /// </summary>
    /// <returns></returns>
    public void CalFinalScore()
    {
        // Each call adds one per-step bonus and copies the total into BallControl._instance.asd.
        Score = Score + Tags.EVERY_GAMESTEPS_SCORE;
        BallControl._instance.asd = Score;
    }

    private IEnumerator ShowUIPass(float waittime)
    {
        yield return new WaitForSeconds(waittime);
        IsPass = true;
    }

  public int  ScoreTwo;

    public void PassLevel()
    {
        // The bands assume ascending thresholds; for example, with 1000/2000/3000, a score of 2500
        // reports two stars, and a score below 1000 reports nothing but still loads the next
        // level.
        if (Score >= Score_to_OneStar && Score < Score_to_TwoStar)
        {
            Test.Instance.GetLevelPassedRequest(levelname, 1);
        }
        else if (Score >= Score_to_TwoStar&&Score<Score_to_ThreeStar)
        {
            Test.Instance.GetLevelPassedRequest(levelname, 2);
        }
        else if (Score>=Score_to_ThreeStar)
        {
            Test.Instance.GetLevelPassedRequest(levelname, 3);
        }
        Physicalpower.Instance.SetPower();
        SceneManager.LoadScene("level" + (int.Parse(levelname) + 1));
    }
    /// <summary>
    /// 显示暂停界面
    /// </summary>
    public void ShowUIStopWindow()
    {
        UIStopWindowInfo.Instance.Show();
        // The pause window gets the level number and the current sound and music flags.
        UIStopWindowInfo.Instance.SetData(int.Parse(levelname),Sound.Instance.PlayVideo,Sound.Instance.PlayMusic);
    }

    /// <summary>
    /// 增加步数
    /// </summary>
    /// <param name="addStepsnum"></param>
    public void AddSteps(int addStepsnum)
    {
        GameSteps += addStepsnum;
        txt_Steps.text = GameSteps + "";
    }
    /// <summary>
    /// 设计三个星得分标准
    /// </summary>
    /// <param name="scoreList"></param>
    public void SetStarScore(int[] scoreList)
    {
        // Needs at least three entries ordered one, two, three stars, or indexing throws.
        Score_to_OneStar = scoreList[0];
        Score_to_TwoStar = scoreList[1];
        Score_to_ThreeStar = scoreList[2];
    }
}
