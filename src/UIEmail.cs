/*
 * Singleton for the mail screen. Show activates it, stores the mail list and has the operation
 * manager draw it; Hide just deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件界面
/// </summary>
public class UIEmail : MonoBehaviour {
    static UIEmail _Instance;
    public static UIEmail Instance
    {
        get
        {
            return _Instance;
        }
    }
    public GameObject go_Menu;
    public UIEmailDataManager dataManager;
    public UIEmailOperationManager operationManager;


    private void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
        }
    }
    /// <summary>
    /// The list is stored before drawing, since the operation manager reads it back from the data
    /// manager.
    /// </summary>
    public void Show(List<Email>datas)
    {
        go_Menu.SetActive(true);
        dataManager.SetData(datas);
        operationManager.SetData();
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }

}
