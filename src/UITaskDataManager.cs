/*
 * Holds the task list by reference between UITask.Show and the operation manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITaskDataManager : MonoBehaviour {

	private List<Task> datas = new List<Task>();

	public void SetData (List<Task> _datas){
		datas = _datas;
	}

	public List<Task> GetData(){
		return datas;
	}
}
