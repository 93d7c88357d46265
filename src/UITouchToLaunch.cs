/*
 * Tracks the pointer over objects tagged UILaunch: canLaunch is true while the pointer is over
 * one, and clicks on it are counted. On level 1, read from the PlayerPrefs key Levelnum, the first
 * such click enables the guide button's animator.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITouchToLaunch : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler
{
    private static UITouchToLaunch instance;
    public static UITouchToLaunch Instance { get { return instance; } }

    public GameObject go_btn_ShowGuide;
    public bool canLaunch = false;
    private int LaunchTimes;

    private void Awake()
    {
        
        if (instance == null)
            instance = this;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "UILaunch")
        {
            canLaunch = true;

        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "UILaunch")
        {
            canLaunch = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "UILaunch")
        {
            // Only the first counted click can enable the guide, since LaunchTimes goes up on
            // every click on the tagged object, whatever the level.
            if (PlayerPrefs.GetInt("Levelnum") == 1)
            {
                if (go_btn_ShowGuide != null && LaunchTimes == 0)
                {                   
                    go_btn_ShowGuide.GetComponent<Animator>().enabled = true;
                }
             
            }
            LaunchTimes++;
        }
    }
}
