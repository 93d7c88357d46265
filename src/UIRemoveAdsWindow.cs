/*
 * Shows a menu for ShowTime seconds with an elapsed-time text. It then hides the menu and, unless
 * PaySucceedforRemove is set, shows an ad for the stored level and resets DataCache's game count.
 * Its button starts a payment through the current Android activity.
 */
using UnityEngine;
using System.Collections;
using System;
public class UIRemoveAdsWindow : MonoBehaviour {
	private static UIRemoveAdsWindow instance;
	public static UIRemoveAdsWindow Instance{
		get { return instance;}
	}

	void Awake(){
		if(instance == null){
			instance = this;
		}
	}


	public GameObject go_Menu;
	
	public UnityEngine.UI.Text txt_Time;
	
	public bool PaySucceedforRemove;
	
	private float ShowTime = 2f;

	private float lastTime;
	
	private float curTime;
	/// <summary>
	/// The name of the level.
	/// </summary>
	private string LevelName;

	public void Show(string _levelName){
		LevelName = _levelName;
		go_Menu.SetActive(true);
		StartCoroutine(Hide());
		// lastTime is the start point for FixedUpdate's text, which counts up in whole seconds;
		// "f0" rounds, so 1.6 s elapsed shows "2".
		lastTime = Time.time;
	}
	
	IEnumerator Hide(){
		yield return new WaitForSeconds(ShowTime);
		// PaySucceedforRemove is read only here, after the wait, so setting it during the display
		// still prevents the ad.
		go_Menu.SetActive(false);
		if(PaySucceedforRemove == false)
		{
			YomobControl.Instance.YomobState = Tags.YomobState.AFTERTIMES;
			YomobControl.Instance.levelName = LevelName;
			YomobControl.Instance.ShowAd();
			DataCache.Instance.GameNums = 0;
			
		}
	}

	void FixedUpdate(){
		if(go_Menu.activeSelf){
			curTime = Time.time;
			if(curTime-lastTime <= ShowTime){
				txt_Time.text = (curTime-lastTime).ToString("f0");
			}


		}
	}



	public void Onclick_PayForRemoveAds()
	{
		float price = PersonSystem.GetRemoveAdsMoney();

		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
		// The price is scaled by 100 and rounded by Convert.ToInt64, so 6 becomes 600.
		jo.Call("CallPay","移除广告","商户系统订单号(暂时随机)",Convert.ToInt64( price*100   ),"1","url","payee@shop.example");

	}




}
