/*
 * Singleton entry for the level-goal display. Show stores the goal list and renders it as a first
 * load, which also sends the score goal to the timer display.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAim : MonoBehaviour {
    static UIAim instance;
    public static UIAim Instance
    {
        get
        {
            return instance;
        }
    }
    public UIAimDatamanager datamanager;
    public UIAimOperationManager operationManager;

    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Passes true so the score goal reaches UITime on this render only.
    /// </summary>
    public void show(List<Aim> datas)
    {
        datamanager.SetData(datas);
        operationManager.SetData(true);     //self refresh
    }
}
