/*
 * Holds the three star thresholds and the current score. GetData returns them in a new
 * four-element array, thresholds first and score last, so changing the returned array leaves the
 * stored values alone.
 */
using UnityEngine;

public class UICircleProgressDataManager : MonoBehaviour {

    private int NowScore;
    private int[] ScoreList = new int[3];

    public void SetData(int[] scoreList)
    {
        ScoreList[0] = scoreList[0];
        ScoreList[1] = scoreList[1];
        ScoreList[2] = scoreList[2];
        // Loading new thresholds restarts the score at 0.
        NowScore = 0;
    }

    public void SetData(int nowScore)
    {
        NowScore = nowScore;
    }

    public int[] GetData()
    {
        int[] dataTemp = new int[4];
        dataTemp[0] = ScoreList[0];
        dataTemp[1] = ScoreList[1];
        dataTemp[2] = ScoreList[2];
        dataTemp[3] = NowScore;
        return dataTemp;
    }
}
