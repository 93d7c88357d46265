/*
 * Holds the bag's prop list. It keeps the caller's list reference, which UIExplain decrements in
 * place before redrawing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包数据
/// </summary>
public class UIBagDataManager : MonoBehaviour {
    List<Prop> datas = new List<Prop>();
    public void SetData(List<Prop> _datas)
    {
        datas = _datas;
    }
    public List<Prop> GetData()
    {
        return datas;
    }
}
