/*
 * Runs the add-steps window. SetData reads the stored prop and level, starts a 5-second countdown
 * and labels the continue button by stock. Update counts down and, at zero, closes the window and
 * shows the fail window for the level. Continue either opens the ADDSTEPS buy window or spends one
 * unit, updates the prop bar, adds 5 steps and re-enables the Launch line renderer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIUsingAddStepsWindowInfoOperationManager : MonoBehaviour {

	public	UIUsingAddStepsWindowInfoDataManager dataManager;
	public Text Txt_PropNums;

	private float CountDownTimes;
	private const float PRECISION = 0.000001f;
	private bool isCountingDown;
	public Text Txt_CountDown;
	public Text Txt_Countinue;
	private Prop data_prop;
	private int data_level;
	private int isFinish;
	
	public void SetData(int _isFinish){
		isFinish = _isFinish;
		isCountingDown = true;
		data_prop = dataManager.GetPropData();
		data_level = dataManager.GetLevelData();
		Txt_PropNums.text = data_prop.PropNums+"";
		CountDownTimes = 5f;
		Txt_CountDown.text = CountDownTimes +"";
		if(data_prop.PropNums<=0){
			Txt_Countinue.text = "购买";
		}else
		{
			Txt_Countinue.text = "继续";
		}
	}
	
	void Update(){
		if(isCountingDown){
			// Either test ends the countdown. Until then the text shows truncated seconds, so 4.7
			// shows "4".
			if(Mathf.Abs(CountDownTimes) <= PRECISION || CountDownTimes <=0)
			{
				Onclick_Close();
			}else{
				CountDownTimes-=Time.deltaTime;
				Txt_CountDown.text = (int)CountDownTimes +"";
			}
		}

	}
	
	public void Onclick_Close(){
		isCountingDown = false;
		UIUsingAddStepsWindowInfo.Instance.Hide();
		UIFailWindowInfo.Instance.Show(data_level);
	}

	public void Onclick_Continue(){
		// Stopping the countdown first keeps Update from calling Onclick_Close after a choice is
		// made.
		isCountingDown = false;
		if(data_prop.PropNums<=0){
			Debug.Log("弹出使用金币的购买页面");
			UIUsingAddStepsWindowInfo.Instance.Hide();
			UIBuyWindowInfo.Instance.Show(GlobalSystem.LoadGlobalOneBaseProps(Prop.PropTypes.ADDSTEPS),isFinish);
		}else{
			Debug.Log("使用库存道具");
			PersonSystem.UseProp(Prop.PropTypes.ADDSTEPS);
			UIUsingAddStepsWindowInfo.Instance.Hide();
			List<Prop> props = UIProp.Instance.dataManager.GetData();
			// The decrement changes the prop bar's own list objects, and every ADDSTEPS entry in
			// it, before UIProp.Instance.Show redraws from that list.
			for(int i=0;i<props.Count;i++){
				if(props[i].PropType== Prop.PropTypes.ADDSTEPS){
					props[i].PropNums--;
				}
			}
			UIProp.Instance.Show(props);
			nextimage.Instance.UseAddSteps = true;
			nextimage.Instance.BeginIni = true;
			GameManager.Instance.AddSteps(5);
			GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled =true;
		}
	
	
	}
}
