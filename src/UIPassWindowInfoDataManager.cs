/*
 * Takes the finished Level and sets its star count from the GameManager thresholds, reporting the
 * name and star count through Test.Instance.
 */
using UnityEngine;

public class UIPassWindowInfoDataManager : MonoBehaviour {

    private Level data = new Level();

    /// <summary>
    /// 传入信息
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(Level _data)
    {
        data = _data;
        // With thresholds 100, 200 and 300, a score of 250 gives 2 stars. Below the first
        // threshold, StarNum is left unchanged and Test.Instance is not called.
        if(_data.Score >= GameManager.Instance.Score_to_OneStar && data.Score < GameManager.Instance.Score_to_TwoStar)
        {
            data.StarNum = 1;
            Test.Instance.GetLevelPassedRequest(data.Name, 1);
        }
        else if(_data.Score >= GameManager.Instance.Score_to_TwoStar && data.Score < GameManager.Instance.Score_to_ThreeStar)
        {
            data.StarNum = 2;
            Test.Instance.GetLevelPassedRequest(data.Name, 2);
        }
        else if(_data.Score >= GameManager.Instance.Score_to_ThreeStar)
        {
            data.StarNum = 3;
            Test.Instance.GetLevelPassedRequest(data.Name, 3);
        }
    }

    /// <summary>
    /// 获得数据
    /// </summary>
    /// <returns></returns>
    public Level GetData()
    {
        return data;
    }
}
