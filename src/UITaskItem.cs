/*
 * Shows one task row. SetData stores the player's stars and passed levels, fills name, info and
 * icon, and then picks the state visuals from the finish and claim flags. Rewards are shown
 * through rewardsPan. The reward button opens the info window with this task and then sends the
 * reward request.
 */
using UnityEngine;
using UnityEngine.UI;


public class UITaskItem : MonoBehaviour
{
	public Image img_Icon;
	public Text txt_Name;
	public Text txt_Info;
	public Sprite[] icons;
	public GameObject go_Btn_Reward;
	public GameObject go_Img_isGet;
	public GameObject go_Img_NotFinished;
	public GameObject[] gos_Txt_Progress;
	public UITaskRewardsPan rewardsPan;
	public Text txt_Aim; //目标数
	public Text txt_Now;//当前完成完成数量
	private int Now_Stars;//目前拥有星星数
	private int Now_Levels;//目前完成关卡数
	private Task data;
	
	public void SetData(Task _data,int stars,int levels)
	{  
		Now_Stars = stars;
		Now_Levels = levels; 
		data = _data;


		txt_Name.text  = _data.name;
		txt_Info.text = _data.info;
		img_Icon.sprite = GetIcon(_data.taskType);


		Debug.Log("任务" + _data.id + _data.isFinish + _data.isGet + _data.aim + _data.taskType);

		CheckTaskIsFinish(_data.id, _data.isFinish,_data.isGet , _data.aim ,_data.taskType);



		rewardsPan.SetData(_data.rewardData);

		

	}


	/// <summary>
	/// 设置进度
	/// </summary>
	/// <param name="aim">目标数</param>
	/// <param name="taskType">任务类型,通关和星星任务需要进度</param>
	private void SetProgress(int aim,int taskType)
	{
		// An aim of 0 hides every progress text instead of showing a count.
		if(aim == 0)
		{
			ShowOrHideProgress(false);
		}
		else
		{

			ShowOrHideProgress(true);
			txt_Aim.text = aim.ToString();
			switch(taskType)
			{
			// Type 2 compares stars and type 1 passed levels. Other types show the aim but leave
			// txt_Now as it was. For example, aim 30 with 32 stars shows "32" in red.
			case 2:

				txt_Now.text = Now_Stars.ToString();
				if(Now_Stars >= aim)
				{
					txt_Now.color = Color.red;
				}
				break;
			case 1:
				txt_Now.text = Now_Levels.ToString();
				if(Now_Levels >= aim)
				{
					txt_Now.color = Color.red;
				}
				break;
			default:
				break;
			}
		}

	}

	Sprite GetIcon(int taskType)
	{
		// Type 0 maps to icons[0], 2 to icons[1], 1 to icons[2], 3 to icons[3], and others to
		// icons[0], so icons needs four entries.
		switch(taskType)
		{
		case 0:
			return icons[0];
		case 2:
			return icons[1];
		case 1:
			return icons[2];
		case 3:
			return icons[3];
		default:
			return icons[0];
		}
	}

	void ShowOrHideProgress(bool active)
	{
		for (int i = 0; i < gos_Txt_Progress.Length; i++)
		{
			gos_Txt_Progress[i].SetActive(active);
		}
	}

	void CheckTaskIsFinish(string taskID, bool isFinish,bool isGet, int aim ,int taskType)
	{
		// The task has three states. Finished and claimed shows the claimed image and hides
		// progress. Finished but unclaimed shows the reward button with progress. Unfinished shows
		// the not-finished image with progress.
		if(isFinish)
		{
			if(isGet)
			{
				go_Img_isGet.SetActive(true);
				go_Btn_Reward.SetActive(false);
				go_Img_NotFinished.SetActive(false);
				ShowOrHideProgress(false);


			}
			else
			{
				go_Btn_Reward.SetActive(true);
				go_Img_NotFinished.SetActive(false);
				SetProgress(aim ,taskType);
				go_Img_isGet.SetActive(false);
			}
		}
		else
		{
			SetProgress(aim ,taskType);
			go_Img_NotFinished.SetActive(true);
			go_Btn_Reward.SetActive(false);
			go_Img_isGet.SetActive(false);
		}
	}

	public void OnBtnReward()
	{
		// The data is stored for the info window, which opens with the task's rewards before the
		// reward request is sent.
		UIInfoWindow.Instance.dataManager.SetData(data);
		UIInfoWindow.Instance.Show("获得奖励", Tags.InfoWindowType.Task);
		Test.Instance.GetTaskRewardRequest(data.id, data.rewardData);


	}
}
