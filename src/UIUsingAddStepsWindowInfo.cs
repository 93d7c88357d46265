/*
 * Add-steps offer window, a single instance. Show opens the menu and stores the prop and level in
 * the data manager. Only then does the operation manager read them and start its countdown, so the
 * order matters.
 */
using UnityEngine;

public class UIUsingAddStepsWindowInfo : MonoBehaviour {

	public GameObject go_Menu;

	public	UIUsingAddStepsWindowInfoDataManager dataManager;
	public	UIUsingAddStepsWindowInfoOperationManager operationManager;

	private static UIUsingAddStepsWindowInfo instance;
	public static UIUsingAddStepsWindowInfo Instance{
		get { return instance;}
	}
	
	void Awake(){
		if(instance == null){
			instance = this;
		}
	}

	public void Show(Prop _prop,int _level,int _isFinish = 0){
		go_Menu.SetActive(true);
		dataManager.SetData(_prop,_level);
		operationManager.SetData(_isFinish);
	}

	public void Hide(){
		go_Menu.SetActive(false);
	}
}
