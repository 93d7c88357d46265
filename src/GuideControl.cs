/*
 * Runs a step-by-step tutorial. Each GuideState assignment raises OnGuideStateChanged, and while
 * the guide is shown, this class's own handler shows the one go_Guides panel that matches the step
 * and hides the rest. ShowGuide attaches or detaches that handler. Other scripts move the steps
 * along by writing GuideState through Instance, either at once or after a delay through the
 * GoToGuide coroutine. HideLastGuide ends the tour by hiding the last panel and switching
 * ShowGuide off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideControl : MonoBehaviour {

    /// <summary>
    /// Set by the first GuideControl to wake; a later one leaves it unchanged.
    /// </summary>
    private static GuideControl instance;

    public GameObject[] go_Guides;
    public GameObject go_btn_ShowGuide;
    public GameObject go_Prop_Mask;

    private bool showGuide;
    /// <summary>
    /// Current step; it is written only through the GuideState property, so listeners hear of every
    /// change.
    /// </summary>
    private Tags.GuideState g_state;

    public static GuideControl Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Setting true subscribes the step handler and restarts at GUIDE01, false unsubscribes it;
    /// both branches start the button animation.
    /// </summary>
    public bool ShowGuide
    {
        get
        {
            return showGuide;
        }
        set
        {
            showGuide = value;
            if (showGuide)
            {
                // The handler is subscribed once, however often this is set.
                StartGuideStateListener();
                PlayAniHideButton();
            }
            else
            {
                OnGuideStateChanged -= GuideControl_OnGuideStateChanged;
                PlayAniHideButton(); 
            }
        }
    }

    /// <summary>
    /// Raised on every GuideState assignment, whether or not a handler is attached.
    /// </summary>
    public event Action<Tags.GuideState> OnGuideStateChanged;

    public Tags.GuideState GuideState
    {
        get
        {
            return g_state;
        }
        set
        {
            g_state = value;

            // Every assignment raises the event, even when the value is unchanged, so setting the
            // current step again shows its panel again.
            if(OnGuideStateChanged != null)
            {
                OnGuideStateChanged(value);
            }
        }
    }

    /// <summary>
    /// 开始引导
    /// </summary>
    public void StartGuide()
    {
        // Setting ShowGuide to true already attaches the handler and moves to GUIDE01, so the line
        // below raises the event once more for the same step.
        ShowGuide = true;
        GuideState = Tags.GuideState.GUIDE01;
    }

    /// <summary>
    /// 引导状态的引导
    /// </summary>
    private void StartGuideStateListener()
    {
        // Removing a handler that is not attached does nothing, so this pair also works on the
        // first call.
        OnGuideStateChanged -= GuideControl_OnGuideStateChanged;
        OnGuideStateChanged += GuideControl_OnGuideStateChanged;
        // This is set after subscribing, so the handler sees GUIDE01 and shows the first panel.
        GuideState = Tags.GuideState.GUIDE01;

    }

    /// <summary>
    /// 引导状态的切换
    /// </summary>
    /// <param name="state"></param>
    private void GuideControl_OnGuideStateChanged(Tags.GuideState state)
    {
        Debug.Log(state.ToString());
        // Step GUIDEnn shows panel nn-1; for example, GUIDE03 shows go_Guides[2]. States not
        // listed change nothing.
        switch (state) {
            case Tags.GuideState.GUIDE01:
                ShowOneHideOthers(0);
                break;
            case Tags.GuideState.GUIDE02:
                ShowOneHideOthers(1);
                break;
            case Tags.GuideState.GUIDE03:
                ShowOneHideOthers(2);
                break;
            case Tags.GuideState.GUIDE04:
                ShowOneHideOthers(3);
                break;
            case Tags.GuideState.GUIDE05:
                ShowOneHideOthers(4);
                break;
            case Tags.GuideState.GUIDE06:
                ShowOneHideOthers(5);
                break;
            case Tags.GuideState.GUIDE07:
                ShowOneHideOthers(6);
                break;
            case Tags.GuideState.GUIDE08:
                ShowOneHideOthers(7);
                break;
            case Tags.GuideState.GUIDE09:
                ShowOneHideOthers(8);
                break;
            case Tags.GuideState.GUIDE10:
                ShowOneHideOthers(9);
                // From step ten on, the prop mask is hidden, and this handler never turns it back
                // on.
                go_Prop_Mask.SetActive(false);
                break;
            case Tags.GuideState.GUIDE11:
                ShowOneHideOthers(10);
                break;
            case Tags.GuideState.GUIDE12:
                ShowOneHideOthers(11);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 协程让物体消失后切换到下一个状态
    /// </summary>
    /// <param name="guideState">引导状态</param>
    /// <param name="time">时间</param>
    /// <returns></returns>
    public IEnumerator GoToGuide(Tags.GuideState guideState,float time)
    {
        // Must be run through StartCoroutine, since calling the iterator alone does nothing.
        // WaitForSeconds counts scaled time, so the step change waits while Time.timeScale is 0.
        yield return new WaitForSeconds(time);
        GuideState = guideState;
    }

    private void ShowOneHideOthers(int index)
    {
        // An index outside the array leaves every panel hidden.
        for(int i = 0; i< go_Guides.Length; i++)
        {
            if(index == i)
            {
                go_Guides[i].SetActive(true);
            }
            else
            {
                go_Guides[i].SetActive(false);
            }
        }
    }

    public IEnumerator HideLastGuide(float time)
    {
        yield return new WaitForSeconds(time);
        // Needs at least one panel; with an empty array the index would be -1.
        go_Guides[go_Guides.Length - 1].SetActive(false);
        // Switching ShowGuide off detaches the step handler, so later GuideState writes no longer
        // change the panels.
        Instance.ShowGuide = false;
    }

    public void OnClick_ShowGuideButton()
    {
        ShowGuide = true;
    }

    /// <summary>
    /// 屏蔽打开引导按钮
    /// </summary>
    private void PlayAniHideButton()
    {
        // Only enables the Animator, so the button object needs one; what it plays is set up on
        // that component.
        go_btn_ShowGuide.GetComponent<Animator>().enabled = true;
    }
}
