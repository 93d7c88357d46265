/*
 * Score meter drawn as a round Image whose fillAmount rises toward a target. SetData(int[]) stores
 * the three star thresholds and places the star markers on the circle. SetData(int) stores the
 * current score, sets the target fill and lights each star that has been reached. FixedUpdate
 * moves the fill up toward that target each physics step.
 */
using UnityEngine;

public class UICircleProgress : MonoBehaviour {

    private static UICircleProgress instance;
    public UICircleProgressDataManager dataManager;
    public GameObject[] goes_StarPos;
    public GameObject go_CircleProgress;
    public GameObject[] goes_GetStars;

    private float fillamount;

    public static UICircleProgress Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 设置路径
    /// </summary>
    /// <param name="scoreList"></param>
    public void SetData(int[] scoreList)
    {
        dataManager.SetData(scoreList);

        go_CircleProgress.GetComponent<UnityEngine.UI.Image>().fillAmount = Tags.CIRCLEPROGRESS_INI_FILLAMOUNT;
        // Positions are scaled against 110% of the third threshold, so the third marker sits at
        // about 0.91 of the way.
        float maxScore = scoreList[2] * 1.1f;
        for (int i = 0; i < scoreList.Length; i++)
        {
            float fillamount = scoreList[i] / maxScore;
            // Half the meter's width is used as the circle's radius.
            float Longer = go_CircleProgress.GetComponent<RectTransform>().sizeDelta.x / 2;
            float x;
            if(fillamount < 0)
            {
                x = fillamount * Longer * 9 / 8 * (-1);
            }
            else
            {
                // With radius 100 and a score half of maxScore, x = 0.5*100*9/8 - 12.5 = 43.75,
                // and y = -sqrt(100² - 43.75²) ≈ -89.9, a point on the lower half of the circle.
                x = fillamount * Longer * 9 / 8 - Longer / 8;
            }
            float y = -1 * Mathf.Abs(Mathf.Sqrt(Mathf.Pow(Longer,2) - Mathf.Pow(x,2)));
            goes_StarPos[i].GetComponent<RectTransform>().localPosition = new Vector2(x, y);
        }
    }

    public int GetStarNums()
    {
        int count = 0;
        for(int i = 0;i<goes_GetStars.Length;i++)
        {
            if (goes_GetStars[i].activeSelf)
                count++;
        }
        return count;
    }

    void FixedUpdate()
    {
        // The fill only grows, by 0.1 per second, and is set to 1 once the target reaches 1.
        if(fillamount >= 1f)
        {
            go_CircleProgress.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
        }
        else if (go_CircleProgress.GetComponent<UnityEngine.UI.Image>().fillAmount < fillamount)
        {
            go_CircleProgress.GetComponent<UnityEngine.UI.Image>().fillAmount +=  Time.deltaTime*0.1f;
        }
    }

    public void SetData(int nowData)
    {
        dataManager.SetData(nowData);
        int[] total = dataManager.GetData();
        // The fill reaches 1 at 1.5 times the third threshold. With a threshold of 1000, a score
        // of 750 fills half the span above the starting fill.
        fillamount = Tags.CIRCLEPROGRESS_INI_FILLAMOUNT + (1-Tags.CIRCLEPROGRESS_INI_FILLAMOUNT) * nowData / (total[2] * 1.5f);
        Debug.Log(fillamount);
        for(int i = 0; i<3;i++)
        {
            // Stars are lit but never put out, so a lower score later keeps them lit.
            if(nowData >= total[i] && goes_GetStars[i].activeSelf == false)
            {
                goes_GetStars[i].SetActive(true);
            }
        }
    }
}
