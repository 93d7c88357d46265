/*
 * Draws the mail list from the data manager through the panel, and closes the mail screen.
 */
using UnityEngine;
/// <summary>
/// 进入做邮件界面后操作逻辑
/// </summary>
public class UIEmailOperationManager : MonoBehaviour {

    public UIEmailDataManager dataManager;
    public UIEmailsPan uiEmailsPan;

    public void SetData()
    {
        uiEmailsPan.SetData(dataManager.GetData());
    }

    public void OnBtnCloseClick()
    {
        UIEmail.Instance.Hide();
    }
}
