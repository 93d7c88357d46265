/*
 * Drives the main scene's loading overlay and runs the start-up steps in stages. Each frame a
 * counter climbs by one toward toProgress. At 40 it starts LevelsControl.IniPersonMess, at 80 it
 * starts IniLevels, and each stage calls Show to move toProgress and the caption on. At 100 the
 * overlay hides, DataCache's first-loading flag is cleared, and any pending DataCache.Command is
 * carried out, which can open a level by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingOneScene : MonoBehaviour
{
    private static UILoadingOneScene instance;
    public static UILoadingOneScene Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject go_LoadingMenu;
    public Slider slider_Progress;
    public Text txt_ShowProgress;
    public Tags.LoadingProgress toProgress;
    private int nowProgress = 0;
    private float timer = 0;
    private static string Anima = "...";
    public GameObject Content;

    public string toShowExplain = "正在加载..";

    public bool NeedLoading = true;

    private void Awake()
    {
        if (instance == null)
            instance = this;      
    }

    void Update()
    {
        // The overlay's visibility follows DataCache.firstLoading on every frame, whatever the
        // value of NeedLoading.
        if (DataCache.Instance.firstLoading)
        {
            go_LoadingMenu.SetActive(true);
        }
        else
        {
            go_LoadingMenu.SetActive(false);
        }
        if (NeedLoading)
        {
            #region 加载动画逻辑
            string showAni = string.Empty;
            timer += Time.deltaTime;
            // The dots cycle through 1, 2 and 3, and the timer resets on the third (after 0.4
            // seconds, however long the frame).
            if (timer <= 0.2f)
            {
                showAni = Anima.Substring(0, 1);
            }
            else if (timer <= 0.4f)
            {
                showAni = Anima.Substring(0, 2);
            }
            else
            {
                showAni = Anima.Substring(0, 3);
                timer = 0f;
            }
            #endregion

            // The counter stops at the target, so it can reach a stage threshold only if the
            // current toProgress is at least that value.
            if (nowProgress < (int)toProgress)
            {
                nowProgress++;
            }

            #region 显示阶段条件进度指令
            // Thresholds are checked after the counter has moved this frame, so the check at 0 can
            // hold only while toProgress is 0.
            if (nowProgress == 0) { Instance.Show(Tags.LoadingProgress.LOAD_PERSONMESS, "准备加载个人数据"); }
            // The 40 and 80 stages start the LevelsControl coroutines and set the next target; the
            // counter keeps climbing while those coroutines run and does not wait for them.
            if (nowProgress == 40) { LevelsControl.Instance.StartCoroutine(LevelsControl.Instance.IniPersonMess()); Instance.Show(Tags.LoadingProgress.LOAD_LEVELS, "准备加载关卡"); }
            if (nowProgress == 80) { LevelsControl.Instance.StartCoroutine(LevelsControl.Instance.IniLevels()); Instance.Show(Tags.LoadingProgress.LOAD_END, "即将开始游戏"); }
            if (nowProgress == 100)
            {
                Hide();
                NeedLoading = false;
                DataCache.Instance.firstLoading = false;
                // Command has the form NAME or NAME@argument. The part before the first '@' has to
                // be a CommandType name, or Enum.Parse throws. It is cleared after handling, so it
                // runs once.
                if (DataCache.Instance.Command != null && DataCache.Instance.Command.Length > 0)
                {
                    string[] commandArr = DataCache.Instance.Command.Split('@');
                    Debug.Log(DataCache.Instance.Command);
                    Tags.CommandType thiscommand = (Tags.CommandType)System.Enum.Parse(typeof(Tags.CommandType), commandArr[0]);
                    switch (thiscommand)
                    {
                        case Tags.CommandType.SHOWCHOOSELEVEL:
                            
                            if (commandArr.Length > 1)
                            {                          
                                // GetComponentsInChildren without arguments skips inactive
                                // objects. SHOWCHOOSELEVEL@X clicks every active level button
                                // whose Name equals X.
                                LevelEvent[] levelEventArr = Content.GetComponentsInChildren<LevelEvent>();//获取到列表的所有关卡
                                for(int i = 0;i < levelEventArr.Length;i++)
                                {
                                    if(levelEventArr[i] != null && levelEventArr[i].level.Name == commandArr[1])
                                    {
                                        levelEventArr[i].OnClick();
                                    }
                                }
                            }
                            else
                            {
                                // SHOWCHOOSELEVEL without a level argument throws.
                                throw new System.Exception("未获得要显示的关卡的关数");
                            }

                            break;
                        default:
                            break;
                    }
                    DataCache.Instance.Command = null;
                }
                    
            }
            #endregion           

            slider_Progress.value = nowProgress / 100f;
            // Shows the caption, then one to three dots, then the percentage; a counter of 45
            // gives 45%.
            txt_ShowProgress.text = toShowExplain + showAni + (slider_Progress.value * 100f) + "%";
        }
            
    }

    public void Show(Tags.LoadingProgress _toProgress,string _Explain)
    {
        // Sets only the next target and caption; the counter itself moves only in Update.
        toProgress = _toProgress;
        toShowExplain = _Explain;
    }

    public void Hide()
    {       
        go_LoadingMenu.SetActive(false);
    }

}
