using UnityEngine;

/// <summary>
/// Keeps the level record for the level that follows the one passed in.
/// </summary>
public class UINextLevelWindowInfoDataManager : MonoBehaviour {

    private Level data = new Level();

    /// <summary>
    /// 数据传输文件
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(Level _data)
    {
        // Level names must parse as integers; e.g. "3" loads level 4.
        data = GlobalSystem.LoadGlobalLevel(int.Parse(_data.Name) + 1);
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
