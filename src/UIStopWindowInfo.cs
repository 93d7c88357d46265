/*
 * Pause popup. Show freezes the game with Time.timeScale 0 and switches the popup's animators to
 * unscaled time so they still play. Hide starts the closing animations and restores time. Update
 * watches the menu's animator and deactivates the popup once the "ImUpMove" state has finished.
 * SetData passes the level and sound settings on to the operation manager.
 */
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class UIStopWindowInfo : MonoBehaviour {

    private static UIStopWindowInfo instance;
    public GameObject Go_Menu;
    public GameObject Menu;
    public GameObject Mask;
    private int LevelNum;
    /// <summary>
    /// 行为控件
    /// </summary>
    public UIStopWindowInfoOperationManager operationManager;
    public Animator anima_Stop;
    public Animator anim_Flap;

    private string ClipName;
    public static UIStopWindowInfo Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="_data"></param>
    /// <param name="_isVoiceOpen"></param>
    /// <param name="_isMusicOpen"></param>
    public void SetData(int _data, bool _isVoiceOpen, bool _isMusicOpen)
    {
        LevelNum = _data;
        operationManager.SetData(_data, _isVoiceOpen, _isMusicOpen);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        Time.timeScale = 0f;
        // With useTimeScale false, the animators are only switched to unscaled time; the clip name
        // is not played, and the callback just logs.
        StartCoroutine(Play(anima_Stop, "ImageMove", false, delegate ()
        {
            Debug.Log("onComplete");
        }));
        StartCoroutine(Play(anim_Flap, "FlapImAn", false, delegate ()
        {
            Debug.Log("onComplete");
        }));
        Go_Menu.SetActive(true);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        Menu.GetComponent<UpAnimScr>().UpAnim();
        Mask.GetComponent<UpAnimScr>().UpAnim();
        // Time resumes at once, but the popup stays up until Update sees the closing animation
        // end.
        Time.timeScale = 1f;
    }

    public void Update()
    {
        AnimatorStateInfo state = Menu.GetComponent<UpAnimScr>().anim.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime of at least 1 means the ImUpMove state has played through at least
        // once.
        if (state.normalizedTime >= 1 && state.IsName("ImUpMove"))
        {
            Go_Menu.SetActive(false);
        }
    }

    /// <summary>
    /// SelfUpdate
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clipName"></param>
    /// <param name="useTimeScale"></param>
    /// <param name="onComplete"></param>
    /// <returns></returns>
    private static IEnumerator Play(Animator animator, string clipName, bool useTimeScale, Action onComplete = null)
    {
        if (!useTimeScale)
        {
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            // yield return null resumes on the next frame even while timeScale is 0, so the
            // callback still runs during the pause.
            yield return null;
            if (onComplete != null) onComplete();
        }
        else
        {
            animator.Play(clipName);
        }
    }
}
