/*
 * Round timer. Show starts a countdown from a number of seconds and shows the target score.
 * FixedUpdate pauses while the buy window is open. Otherwise it fills a radial mask and turns a
 * hand over the same span, counts minutes and seconds down, and ends the game through GameManager
 * when both reach zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITime : MonoBehaviour
{
    private static UITime instance;
    public static UITime Instance { get { return instance; } }

    public GameObject go_Menu;
    public GameObject go_MoveLine;
    public GameObject go_Mask;
    public Text txt_Time;
    public Text txt_AimScore;
    private int seconds;
    private float remainMins;
    private float remainSecs;
    private Vector3 rotation;

    public bool start = false;

    private void Awake()
    {
        
        if (instance == null)
            instance = this;     
            
    }

    public void Show(int _seconds,int _aimScore)
    {
        go_Menu.SetActive(true);
        start = true;
        seconds = _seconds;
        // Integer division happens before the float conversion: 150 seconds gives 2 minutes and 30
        // seconds.
        remainMins = _seconds / 60;
        remainSecs = _seconds % 60;
        txt_AimScore.text = _aimScore + string.Empty;
        txt_Time.text = remainMins.ToString("f0") + ":" + remainSecs.ToString("f0");
        rotation = go_MoveLine.transform.localEulerAngles;
    }

    private void FixedUpdate()
    {
        if (start && !UIBuyWindowInfo.Instance.go_Menu.activeSelf)
        {
            #region 进度条
            // The fill grows by the step time divided by the total seconds, so it reaches 1 after
            // about that many seconds. The hand angle is 90 plus fill times 360: 90 at the start
            // and 270 at half.
            float UnitTime = 1f / seconds;
            if (go_Mask.GetComponent<Image>().fillAmount >= 1)
            {
                go_Mask.GetComponent<Image>().fillAmount = 1;
            }
            if (go_Mask.GetComponent<Image>().fillAmount < 1)
            {
                go_Mask.GetComponent<Image>().fillAmount += Time.deltaTime * UnitTime;
                rotation.z = 90f + go_Mask.GetComponent<Image>().fillAmount * 360;
                go_MoveLine.transform.localEulerAngles = rotation;
            }
            
            #endregion

            // The display rounds with f0, so 29.6 remaining seconds show as 30.
            if ((remainMins > 0f && remainSecs >= 0f) || (remainMins == 0f && remainSecs > 0f))
            {
                txt_Time.text = remainMins.ToString("f0") + ":" + remainSecs.ToString("f0");//保留零位小数也就是将1.0更改为1
                remainSecs -= Time.deltaTime;
                // When the seconds run out and minutes remain, take one minute as 60 seconds.
                if (remainSecs <= 0 && remainMins > 0)
                {
                    remainSecs += 60;
                    remainMins--;
                }
            }
            // start is cleared so the game-end call is made only once.
            if (remainMins <= 0f && remainSecs <= 0f)
            {
                Debug.Log("游戏结束");
                #region 第三版
                GameManager.Instance.Is_Game_End(true, true);
                #endregion

                start = false;
            }
        }
    }
}
