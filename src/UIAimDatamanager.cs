/*
 * Holds the current level's goal list; it keeps the caller's list reference, so edits through
 * GetData change that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAimDatamanager : MonoBehaviour {
    List<Aim> datas = new List<Aim>();
    public void SetData(List<Aim> _datas)
    {
        this.datas = _datas;
    }

    public List<Aim> GetData()
    {
        return datas;
    }
}
