/*
 * Level-complete popup. Show opens it, has the data manager work out the stars, lets the operation
 * manager show the score and pay the reward, and plays the pass sound when sound effects are on.
 */
using UnityEngine;

public class UIPassWindowInfo : MonoBehaviour {
    private static UIPassWindowInfo instance;
    public GameObject go_Menu;
    public UIPassWindowInfoDataManager dataManager;
    public UIPassWindowInfoOperationManager operationManager;

    public static UIPassWindowInfo Instance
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

    public void Show(Level _data)
    {
        go_Menu.SetActive(true);
        // Order matters: stars are set before the operation manager reads the level.
        dataManager.SetData(_data);
        operationManager.SetData();
        if(Sound.Instance.PlayVideo)
        {
            Sound.Instance.Play("过关");
        }
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }
}
