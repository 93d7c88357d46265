/*
 * Renders the goal list and counts goals down as balls are cleared. A reduction subtracts from the
 * first goal of the matching fruit type and clamps it at zero. It then re-renders without the
 * first-load flag, so the timer display is not reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAimOperationManager : MonoBehaviour {
    public UIAimDatamanager dataManager;
    public UIAimsPan uiAimsPan;
    public void SetData(bool isFirstLoad)
    {
        uiAimsPan.SetData(dataManager.GetData(),isFirstLoad);
    }
    /// <summary>
    /// 减少水果数量
    /// </summary>
    /// <param name="aimFruitType"></param>
    /// <param name="aimFruitNums"></param>
    public void Reduce_Aim_Balls (Ball.FRUIT_TYPE aimFruitType, int aimFruitNums)
    {
        List<Aim> _aims = dataManager.GetData();
        for (int i = 0; i < _aims.Count; i++)
        {
            if (aimFruitType == _aims[i].aimType)
            {
                // For example 3 remaining minus 5 cleared is −2, clamped to 0, and the item then
                // shows its completion mark.
                _aims[i].aimNums = _aims[i].aimNums - aimFruitNums;
                if (_aims[i].aimNums<=0)
                {
                    _aims[i].aimNums = 0;
				}
                dataManager.SetData(_aims);
                SetData(false);
                // Stops at the first matching goal, so a duplicate goal of the same type is never
                // reduced.
                break;
            }
        }
    }
}
