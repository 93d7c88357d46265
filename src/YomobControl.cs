/*
 * Wraps the TGSDK ad service. Awake registers the single instance, initializes the SDK and calls
 * PreloadAd, which attaches a handler for each ad event and starts preloading. YomobState selects
 * the scene id that ShowAd uses and also what the close handler does, so it must be set before
 * ShowAd, as Onclick_GetJinbi does. Closing a GETJINBI ad credits coins and refreshes player info,
 * and closing an AFTERTIMES ad loads a level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static Tags;
using Together;



public class YomobControl : MonoBehaviour
{
	private static YomobControl instance;
	private string[] scenes = new string[]{ "YOUR_SCENE_ID_1", "YOUR_SCENE_ID_2" };
	public string levelName;
	public static YomobControl Instance
	{
		get
		{
			return instance;
		}
	}

	private int sceneIndex;

	private Tags.YomobState yomobState;

	public Tags.YomobState YomobState
	{
		get { return yomobState; }
		set { yomobState = value; }
	}

	void Awake()
	{
		if(instance==null)
			instance=this;

		// Once init finishes, the user is tagged as a medium paying user, with zero amounts in
		// CNY.
		TGSDK.SDKInitFinishedCallback = msg => {
			TGSDK.TagPayingUser(TGPayingUser.TGMediumPaymentUser, "CNY", 0f, 0f);
			return;
		};
		TGSDK.Initialize("YOUR_TGSDK_APP_ID");

		PreloadAd();
	}

	public void PreloadAd() {

		TGSDK.PreloadAdSuccessCallback = msg => {
			// 预加载成功回调函数
			return;
		};
		// Optional, 预加载失败回调函数
		TGSDK.PreloadAdFailedCallback = msg => {
			return;
		};
		TGSDK.CPAdLoadedCallback = msg => {
			// 插屏加载成功回调函数
			return;
		};
		TGSDK.VideoAdLoadedCallback = msg => {
			// 视频加载成功回调函数
			return;
		};
		TGSDK.AdShowSuccessCallback = msg => {
			// 展示成功回调函数
			return;
		};
		TGSDK.AdShowFailedCallback = msg => {
			// 展示失败回调函数
			return;
		};
		TGSDK.AdClickCallback = msg => {
			// 点击回调函数
			return;
		};
		TGSDK.AdCompleteCallback = msg => {
			// 播放完成（视频播放完成）回调函数
			return;
		};
		// This is the only handler that acts. For AFTERTIMES the scene name is "level" plus
		// levelName, so levelName "3" loads "level3".
		TGSDK.AdCloseCallback = msg => {

			switch(yomobState)
			{
			case YomobState.GETJINBI:
				PersonSystem.SetMoney(JINBI, GETJINBIPERCESHOWADS);
				StartCoroutine(LevelsControl.Instance.IniPersonMess());
				DataCache.Instance.ShowText("获得" + GETJINBIPERCESHOWADS + "个金币", true);
				break;
			
			case YomobState.AFTERTIMES:
				SceneManager.LoadScene("level" + levelName);
				break;
			default:
				break;
			}
			// 正常关闭广告回调函数
			return;
		};
		TGSDK.AdRewardSuccessCallback = msg => {
			// 成功回调函数
			return;
		};
		TGSDK.AdRewardFailedCallback = msg => {
			// 失败回调函数
			return;
		};


		// 	进入游戏前预加载广告
		TGSDK.PreloadAd();
	}


	public void ShowAd() {
		switch(yomobState)
		{
		case YomobState.GETJINBI:

			// If the SDK has no ad ready for this scene, nothing is shown and no coins follow,
			// because coins come only from the close handler.
			if (TGSDK.CouldShowAd(scenes[0])) {
				string imagePath = TGSDK.GetCPImagePath(scenes[0]);
				if (imagePath != null) { // 展示QRCode、背景图
					TGSDK.ShowCPView(scenes[0]);
					TGSDK.ReportCPClose(scenes[0]);
				}

				// 展示优米广告平台广告
				TGSDK.ShowAd(scenes[0]);
			}

			break;

		case YomobState.AFTERTIMES:

			if (TGSDK.CouldShowAd(scenes[1])) {
				string imagePath = TGSDK.GetCPImagePath(scenes[1]);
				if (imagePath != null) { // 展示QRCode、背景图
					TGSDK.ShowCPView(scenes[1]);
					TGSDK.ReportCPClose(scenes[1]);
				}

				// 展示优米广告平台广告
				TGSDK.ShowAd(scenes[1]);
			}
			break;
		default:
			break;
		}

		return;
	}
	/// <summary>
	/// Opens the SDK test view for the first scene id only.
	/// </summary>
	public void ShowTestView() {
		TGSDK.ShowTestView(scenes[0]);
	}

	/// <summary>
	/// 点击获取金币按钮响应OnClick()函数
	/// </summary>
	public void Onclick_GetJinbi()
	{
		YomobState = Tags.YomobState.GETJINBI;
		ShowAd();
	}
}
