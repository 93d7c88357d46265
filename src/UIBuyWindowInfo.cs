/*
 * Singleton for the purchase popup. Show activates it, stores the prop being bought and passes
 * _isFinish to the operation manager. Hide just deactivates it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 弹出界面:购买
/// </summary>
public class UIBuyWindowInfo : MonoBehaviour {

    static UIBuyWindowInfo instance;
    public static UIBuyWindowInfo Instance
    {
        get
        {
            return instance;
        }
    }


    public GameObject go_Menu;
    public UIBuyWindowInfoDataManager dataManager;
    public UIBuyWindowInfoOperationManager operationManager;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// _isFinish defaults to 0 when a caller passes only the prop, as the add-energy row does.
    /// </summary>
    public void Show(Prop _data,int _isFinish=0)
    {
        go_Menu.SetActive(true);
        dataManager.SetData(_data);
        operationManager.SetData(_isFinish);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        go_Menu.SetActive(false);
    }
}
