/*
 * Singleton prop window. Show opens the menu and stores the prop list in the data manager before
 * calling the operation manager's SetData, which takes no arguments.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIProp : MonoBehaviour
{
    private static UIProp instance;
    public static UIProp Instance { get { return instance; } }

    public GameObject go_Menu;

    public UIPropDataManager dataManager;

    public UIPropOperationManager operationManager;

    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void Show( List<Prop> _datas)
    {
        go_Menu.SetActive(true);
        dataManager.SetData(_datas);
        operationManager.SetData();
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }

}
