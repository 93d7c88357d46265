/*
 * Tracks the player's hearts, adding one every four minutes up to Tags.PHYSICALPOWER_LIMIT and
 * showing the countdown while below it. Start and OnApplicationFocus rebuild the count and
 * countdown. On first loading they come from PersonSystem; after a scene change they come from
 * PlayerPrefs. CountPower then credits the hearts earned while away, and SetPower writes the
 * result back with the current time as LastExit. Update runs the live countdown, and startLevel
 * spends a heart. heartnum, TimeMinute, TimeSeconds and isOnAdd are static, so they outlive scene
 * loads; quit's back button clears isOnAdd, which Start reads to refund hearts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Physicalpower : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; a later instance leaves it pointing at the first one.
    /// </summary>
    private static Physicalpower instance;

    public Text heartT;//关卡页面内剩余心数目

    /// <summary>
    /// Set by CountPower to the shortfall from the limit; when the count is already full it keeps
    /// the value from an earlier call.
    /// </summary>
    private int canAddHeartNums;//可以添加的心数目

    /// <summary>
    /// Starts true, so CountPower credits time only when the saved count is below the limit; false
    /// makes Update run the countdown.
    /// </summary>
    private bool isFull = true;

    public static int heartnum = Tags.PHYSICALPOWER_LIMIT;

    /// <summary>
    /// Cleared by quit's back button before Main loads; Start grants its refund once on a false
    /// value and then sets it back to true.
    /// </summary>
    public static bool isOnAdd = true;
    /// <summary>
    /// Together with TimeMinute this is the countdown to the next heart, TimeMinute * 60 +
    /// TimeSeconds seconds in all; the starting 3 and 60 give the full 240 seconds.
    /// </summary>
    public static float TimeSeconds = 60f;

    public static int TimeMinute = 3;

    public Text TimeText;//时间文本

    /// <summary>
    /// Panel holding the countdown, switched by ShowTime and HideTime.
    /// </summary>
    public GameObject go_Menu;

    #region UnityMethod
    public static Physicalpower Instance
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

    // Use this for initialization
    private void Start()
    {
        // On first loading this is replaced by the loaded record; after a scene change it is
        // filled from the PlayerPrefs keys that SetPower and the focus-loss branch write.
        Power power = new Power();        // 第一次 // 游戏关卡返回第二次

        if (DataCache.Instance.firstLoading)
        {
            power = PersonSystem.LoadPower();
            // An empty or missing LastExit means no record was ever saved, so the player starts at
            // the limit and no countdown is shown.
            if (power.LastExit == null || power.LastExit.Length <= 0)
            {
                Debug.Log("首次登陆");
                power.Num = Tags.PHYSICALPOWER_LIMIT;  // 判断是第一次登陆（从没退出过）
                heartnum = power.Num;
                HideTime();
            }
            else
            {   // 非第一次登陆（退出后又登陆）
                Debug.Log("非首次登陆");

                heartnum = power.Num;
                CountPower(power);
            }
        }
        else
        {   //游戏场景跳转  第二次
            Debug.Log("游戏场景跳转Main");

            heartnum = power.Num = PlayerPrefs.GetInt("tili");
            power.residueMins = PlayerPrefs.GetFloat("MinTime");
            power.residueSecs = PlayerPrefs.GetFloat("STime");
            power.LastExit = PlayerPrefs.GetString("LastExit");
            CountPower(power);
        }

        // Saving straight away stamps LastExit with the current time, so a later CountPower
        // measures only from here and does not credit the same time twice.
        SetPower();
        if (!BallControl.isMinus && !isOnAdd)   // 未被扣除心数
        {
            // Five hearts come back when the player returned through quit's button (isOnAdd false)
            // and BallControl.isMinus is false; both flags are then set so the refund happens
            // once.
            heartnum += 5;
            isFull = false;   // Update clamps it to 30
            PlayerPrefs.SetInt("tili", heartnum);
            BallControl.isMinus = true;
            isOnAdd = true;
        }
    }

    // 当应用程序暂停、恢复或者失去焦点、获得焦点时调用这个函数。
    private void OnApplicationFocus(bool focusStatus)
    {
        Debug.Log("focusStatus is" + focusStatus);

        // On regaining focus the count is rebuilt as in Start, and on the first-loading path the
        // result is also stored in PersonSystem stamped with the current time.
        if (focusStatus)
        {
            Power power = new Power();

            if (DataCache.Instance.firstLoading)
            {
                power = PersonSystem.LoadPower();
                if (power.LastExit == string.Empty && power.LastExit.Length <= 0)
                {
                    Debug.Log("首次登陆");
                    power.Num = Tags.PHYSICALPOWER_LIMIT;  // 判断是第一次登陆（从没退出过）
                    heartnum = power.Num;
                    HideTime();
                }
                else
                {   // 非第一次登陆（退出后又登陆）
                    Debug.Log("非首次登陆");
                    Debug.Log(power.LastExit);


                    heartnum = power.Num;
                    CountPower(power);
                }
                SetPower();

                power.Num = heartnum;
                power.LastExit = System.DateTime.Now.ToString();
                power.residueMins = TimeMinute;
                power.residueSecs = TimeSeconds;
                PersonSystem.SetPower(power);
            }
            else
            {   //游戏场景跳转  第二次
                heartnum = power.Num = PlayerPrefs.GetInt("tili");
                power.residueMins = PlayerPrefs.GetFloat("MinTime");
                power.residueSecs = PlayerPrefs.GetFloat("STime");
                power.LastExit = PlayerPrefs.GetString("LastExit");
                CountPower(power);
            }           
        }
        else
        {//退出游戏
            // Losing focus stores the hearts, the countdown and the time under the same keys that
            // the scene-change branch reads back.
            PlayerPrefs.SetInt("tili", heartnum);
            PlayerPrefs.SetFloat("MinTime", TimeMinute);
            PlayerPrefs.SetFloat("STime", TimeSeconds);
            PlayerPrefs.SetString("LastExit", System.DateTime.Now.ToString());
        }
    }

    #endregion UnityMethod

    #region CustomMethod
    // 存储
    public void SetPower()          // 进入游戏&回到游戏触发
    {

        // Writes all five keys together, so the count, the countdown and the time they belong to
        // always match.
        string strDate = System.DateTime.Now.ToString();     // 静态存储上次体力变化时间
        PlayerPrefs.SetInt("tili", heartnum);                    // 记录剩余体力个数
        PlayerPrefs.SetString("LastExit", strDate);          // 记录退出时间
        PlayerPrefs.SetFloat("STime", TimeSeconds);              // 记录退出时体力剩余时间--秒
        PlayerPrefs.SetFloat("MinTime", TimeMinute);              // 记录退出时体力剩余时间--分
    }

    // 统计流逝时间+当前精力
    private void CountPower(Power power)
    {
        // Elapsed seconds are the difference of the two tick counts; LastExit must be a string
        // that Convert.ToDateTime can parse, such as the DateTime.Now.ToString() text stored by
        // SetPower.
        System.DateTime LogoutTime = System.DateTime.Now;     // 静态存储上次体力变化时间
        string strDateDiff = power.LastExit;                  // 上次退出或上次体力改变时间
        System.DateTime oldTime = System.Convert.ToDateTime(strDateDiff);
        System.TimeSpan ts1 = new System.TimeSpan(oldTime.Ticks);
        System.TimeSpan ts2 = new System.TimeSpan(LogoutTime.Ticks);
        double olddate_timeStamp = ts2.Subtract(ts1).TotalSeconds;  // 距离退出已经过去的时间（s）

        print("当前时间" + LogoutTime);
        print("记录时的时间" + oldTime);
        float residueMins = power.residueMins;
        float residueSecs = power.residueSecs;
        Debug.Log(power.Num + "|" + power.LastExit + "|" + power.residueMins + "|" + power.residueSecs);

        // Only a count below the limit starts crediting; at or above it, isFull keeps its value
        // and canAddHeartNums is not recomputed.
        if (heartnum < Tags.PHYSICALPOWER_LIMIT)
        {
            Debug.Log("shoiw");
            canAddHeartNums = Tags.PHYSICALPOWER_LIMIT - heartnum;
            isFull = false;
        }
        // 上次非满精力,
        if (!isFull)
        {
            Debug.Log("shoiw");
            ShowTime();
            // Each missing heart takes 240 seconds, so with 3 missing, 720 or more seconds away
            // fills to the limit and hides the countdown.
            if (olddate_timeStamp >= canAddHeartNums * 4 * 60.0f)
            {//过了这么久，心已经恢复到了30
                Debug.Log("hide");
                HideTime();
                heartnum = Tags.PHYSICALPOWER_LIMIT;
            }
            else if (olddate_timeStamp < canAddHeartNums * 4 * 60.0f)//没有到足
            {
                // With 500 seconds away, t = 2 hearts and leftoverSecs = 20 seconds left over. These
                // leftover seconds are compared with the saved countdown to decide whether one
                // more heart was earned.
                int t = (int)olddate_timeStamp / (4 * 60);
                heartnum += t;

                int leftoverSecs = (int)olddate_timeStamp % (4 * 60);//不足4分钟内的秒数 
                // Compares the leftover seconds, from 0 to 239, with the saved countdown. With 70
                // s saved (1:10) and 100 s left over, one more heart is earned and 240 - 30 = 210
                // gives 3:30. With 20 s left over, the countdown only drops to 50 s, 0:50.
                if (leftoverSecs - (residueMins * 60f + residueSecs) > 0)
                {
                    heartnum++;
                    TimeSeconds = (int)(4 * 60 - (leftoverSecs - (residueMins * 60f + residueSecs))) % 60;
                    TimeMinute = (int)(4 * 60 - (leftoverSecs - (residueMins * 60f + residueSecs))) / 60;
                }
                else
                {
                    TimeSeconds = (int)(residueMins * 60f + residueSecs - leftoverSecs) % 60;
                    TimeMinute = (int)(residueMins * 60f + residueSecs - leftoverSecs) / 60;
                }

                print("加了" + t + "个心");
                print("当前有" + heartnum + "个心");
            }
            print("分钟" + TimeMinute);
            print("秒" + TimeSeconds);
            print("心数" + heartnum);
        }
    }

    void Update()
    {
        // A count at or past the limit, from a refund or the countdown, is clamped, the timer is
        // hidden and isFull is set, so this runs once per fill.
        if (heartnum >= Tags.PHYSICALPOWER_LIMIT && !isFull)
        {
            if (heartnum > Tags.PHYSICALPOWER_LIMIT)
            {
                heartnum = Tags.PHYSICALPOWER_LIMIT;
            }
            Debug.Log("hide");
            isFull = true;
            HideTime();
            heartT.text = heartnum.ToString();
        }
        if (!isFull)
        {
            heartT.text = heartnum.ToString();
            TimeSeconds -= Time.deltaTime;
            // Each minute is 60 seconds, and a heart is added when minute 0 runs out (four minutes,
            // 240 seconds, as after time away); the minutes then start again from 3.
            if (TimeSeconds <= 0)
            {
                TimeSeconds += 60f;
                TimeMinute--;
                if (TimeMinute < 0)
                {
                    heartnum++;
                    TimeMinute = 3;
                }
                // Saved at every minute boundary, so the key read after a scene change holds the
                // latest count.
                PlayerPrefs.SetInt("tili", heartnum);
            }

            string timeText = string.Empty;
            // Shows whole seconds, 00 to 59, and pads single digits with a leading zero, e.g. 3 and
            // 7.9 seconds show as "03:07".
            if (TimeMinute.ToString().Length == 1)
                timeText = timeText + "0" + TimeMinute.ToString();
            else
                timeText += TimeMinute.ToString();
            timeText += ":";
            if (((int)TimeSeconds).ToString().Length == 1)
                timeText = timeText + "0" + ((int)TimeSeconds).ToString();
            else
                timeText += ((int)TimeSeconds).ToString();

            TimeText.text = timeText;
        }
    }

    public void startLevel()
    {
        // Clearing isFull makes Update resume the countdown from the current static TimeMinute and
        // TimeSeconds values.
        isFull = false;
        heartnum--;
    }

    public void ShowTime()
    {
        go_Menu.SetActive(true);
    }

    public void HideTime()
    {
        go_Menu.SetActive(false);
    }
    #endregion CustomMethod
}
