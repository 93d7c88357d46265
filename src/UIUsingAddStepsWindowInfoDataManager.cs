/*
 * Holds the prop and level given to the add-steps window until the operation manager reads them.
 */
using UnityEngine;

public class UIUsingAddStepsWindowInfoDataManager : MonoBehaviour {

	private int data_level;
	private Prop data_prop= new Prop();
	
	public void SetData(Prop _data,int _level){
		data_prop = _data;
		data_level = _level;
	}
	
	public Prop GetPropData(){
		return data_prop;
	}
	
	public int GetLevelData(){
		return data_level;
	}
}
