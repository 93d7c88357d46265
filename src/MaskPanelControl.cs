/*
 * Pointer handler for the launch area during the tutorial. Hovering an object tagged UILaunch
 * allows launching through UITouchToLaunch. A click on it moves GuideControl to the next step for
 * the steps listed below, then turns launching and this component off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MaskPanelControl : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler {

    /// <summary>
    /// 发射时
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter is the object under the pointer, so only clicks that land on the
        // UILaunch-tagged object count.
        if(eventData.pointerEnter.tag == "UILaunch")
        {
            Debug.Log(GuideControl.Instance.GuideState);
            // Only GUIDE01, GUIDE02, GUIDE07, GUIDE09 and GUIDE11 advance here, each to the
            // following step; the other steps stay as they are.
            switch (GuideControl.Instance.GuideState)
            {
                case Tags.GuideState.GUIDE01:
                    GuideControl.Instance.GuideState = Tags.GuideState.GUIDE02;
                    break;
                case Tags.GuideState.GUIDE02:
                    GuideControl.Instance.GuideState = Tags.GuideState.GUIDE03;
                    break;
                case Tags.GuideState.GUIDE03:
                    break;
                case Tags.GuideState.GUIDE04:
                    break;
                case Tags.GuideState.GUIDE05:
                    break;
                case Tags.GuideState.GUIDE06:
                    break;
                case Tags.GuideState.GUIDE07:
                    GuideControl.Instance.GuideState = Tags.GuideState.GUIDE08;
                    break;
                case Tags.GuideState.GUIDE08:
                    break;
                case Tags.GuideState.GUIDE09:
                    GuideControl.Instance.GuideState = Tags.GuideState.GUIDE10;
                    break;
                case Tags.GuideState.GUIDE10:
                    break;
                case Tags.GuideState.GUIDE11:
                    GuideControl.Instance.GuideState = Tags.GuideState.GUIDE12;
                    break;
                case Tags.GuideState.GUIDE12:
                    break;
                default:
                    break;
            }
            // GetComponent returns this same component, so after one launch click in any step the
            // panel disables itself.
            UITouchToLaunch.Instance.canLaunch = false;
            GetComponent<MaskPanelControl>().enabled = false;
        }
    }

    /// <summary>
    /// 鼠标停留
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(eventData.pointerEnter.tag == "UILaunch")
        {
            // Enter and exit set the same flag, so launching is allowed only while the pointer is
            // over the launch object.
            UITouchToLaunch.Instance.canLaunch = true;
        }
    }

    /// <summary>
    /// 离开
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "UILaunch")
        {
            UITouchToLaunch.Instance.canLaunch = false;
        }
    }
}
