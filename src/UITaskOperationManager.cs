/*
 * Builds the task panel from the data manager's list and closes it through UITask's hide
 * animation.
 */
using UnityEngine;

public class UITaskOperationManager : MonoBehaviour
{
	public UITaskDataManager dataManager;
	public UITasksPan uiTasksPan;

	public void SetData()
	{
		uiTasksPan.SetData(dataManager.GetData());

	}

	public void OnBtnCloseClick()
	{
		UITask.Instance.Hide();
	}

}
