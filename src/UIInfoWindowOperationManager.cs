/*
 * Puts the message into the info window's text and connects its OK button according to the window
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInfoWindowOperationManager : MonoBehaviour
{
    public Button btn_OK;
    public Text txt_Info;

    public UIInfoWindowDataManager dataManager;

    public UIInfoWindowTaskRewardsPan taskrewardsPan;

    public void setData(string info, Tags.InfoWindowType infoWindowType)
    {
        txt_Info.text = info;
        CheckInfoWindowType(infoWindowType);      
    }

    public void OnBtnCloseClick()
    {
        UIInfoWindow.Instance.Hide();
    }

    private void CheckInfoWindowType(Tags.InfoWindowType infoWondowType)
    {
        // Listeners are cleared first, so handlers from earlier calls do not pile up. Email closes
        // the window on OK. Task opens the reward panel with the stored task. Any other type
        // leaves OK with no listener.
        btn_OK.onClick.RemoveAllListeners();
        switch (infoWondowType)
        {
            case Tags.InfoWindowType.Email:
                btn_OK.onClick.AddListener(OnBtnEmailOKClick);
                break;
            case Tags.InfoWindowType.Task:
                btn_OK.onClick.AddListener(OnBtnTaskOKClick);
                taskrewardsPan.Show(dataManager.GetData());
                break;
            default:
                break;
        }
    }

    private void OnBtnEmailOKClick()
    {
        Debug.Log("邮件");
        UIInfoWindow.Instance.Hide();
    }

    private void OnBtnTaskOKClick()
    {
        Debug.Log("任务");
    }  
}
