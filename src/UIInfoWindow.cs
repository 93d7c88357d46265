/*
 * Singleton message window. Show opens the menu and passes the text and window type to the
 * operation manager, which sets up the OK button; Hide closes the menu.
 */
using UnityEngine;

public class UIInfoWindow : MonoBehaviour
{
    private static UIInfoWindow _Instance;
    public static UIInfoWindow Instance { get { return _Instance; } }

    public GameObject go_Menu;

    public UIInfoWindowOperationManager operationManager;

    public UIInfoWindowDataManager dataManager;

    private void Awake()
    {
        if (_Instance == null)
            _Instance = this;
    }

    public void Show(string info,Tags.InfoWindowType infoWindowsType)
    {
        go_Menu.SetActive(true);
        operationManager.setData(info,infoWindowsType);
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }
}
