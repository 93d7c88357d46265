/*
 * Holds the one prop shown in the purchase popup, replaced on each Show.
 */
using UnityEngine;

/// <summary>
/// 购买界面
/// </summary>
public class UIBuyWindowInfoDataManager : MonoBehaviour {

    Prop data = new Prop();

    public void SetData(Prop _data)
    {
        data = _data;
    }

    public Prop GetData()
    {
        return data;
    }
}
