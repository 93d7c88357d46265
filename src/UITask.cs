/*
 * A single task panel. Show opens the menu, stores the list and has the operation manager build
 * rows from it. Hide fires the Up trigger, and Update deactivates the menu once ImUpMove has
 * played through.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITask : MonoBehaviour
{

	private static UITask instance;

	public static UITask Instance
	{
		get{return instance;}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public GameObject go_Menu;
	public  UITaskDataManager dataManager;
	public UITaskOperationManager operationManager;

	public void Show(List<Task> datas)
	{
		go_Menu.SetActive(true);
		dataManager.SetData(datas);
		operationManager.SetData();
	}

	public void Update()
	{
		AnimatorStateInfo asi = go_Menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		// A normalizedTime of 1 or more means the state has completed at least one full play.
		if(asi.normalizedTime >=1.0f && asi.IsName("ImUpMove"))
		{
			go_Menu.gameObject.SetActive(false);
		}
	}
	public void Hide()
	{
		go_Menu.GetComponent<Animator>().SetTrigger("Up");
	}

}
