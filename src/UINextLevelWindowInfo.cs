/*
 * Popup for the level after the one just passed; its data and operation managers do the filling.
 */
using UnityEngine;

public class UINextLevelWindowInfo : MonoBehaviour {

    private static UINextLevelWindowInfo instance;
    public GameObject go_Menu;
    public UINextLevelWindowInfoDataManager dataManager;
    public UINextLevelWindowInfoOperationManager operationManager;

    public static UINextLevelWindowInfo Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 显示下一关信息
    /// </summary>
    /// <param name="data"></param>
    public void Show(Level data)
    {
        go_Menu.SetActive(true);
        // The data manager must be filled before the operation manager reads it. It loads the
        // level whose number is one above the passed level's Name.
        dataManager.SetData(data);
        operationManager.SetData();
    }

    /// <summary>
    /// 隐藏当前信息
    /// </summary>
    public void Hide()
    {
        go_Menu.SetActive(false);
    }
}
