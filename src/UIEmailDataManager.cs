/*
 * Holds the mail list for the mail screen, keeping the caller's list reference.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Email数据
/// </summary>
public class UIEmailDataManager : MonoBehaviour {

    List<Email> datas = new List<Email>();

    public void SetData(List<Email> _datas)
    {
        datas = _datas;
    }

    public List<Email> GetData()
    {
        return datas;
    }

}
