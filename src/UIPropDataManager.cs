/*
 * Holds the prop list given to the prop window; SetData keeps the list object it receives, not a
 * copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPropDataManager : MonoBehaviour
{
    List<Prop> datas = new List<Prop>();

    public UIPropDataManager() { }

    public void SetData(List<Prop> _datas)
    {
        datas = _datas;
    }

    public List<Prop> GetData()
    {
        return datas;
    }
}
