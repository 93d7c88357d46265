/*
 * Passes the data manager's prop list to the props panel for display.
 */
using UnityEngine;

public class UIPropOperationManager : MonoBehaviour
{
	public UIPropDataManager dataManager;
	public UIPropsPan uiPropsPan;
	public GameObject go_Mask;

	public void SetData()
	{
		uiPropsPan.SetData(dataManager.GetData());

	}
}
