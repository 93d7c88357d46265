/*
 * Advances the tutorial by one step when an object tagged UIGuide is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NextGuide : MonoBehaviour,IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "UIGuide")
        {
            // The next step is the enum value one higher. If no member has that value, the tour
            // ends through HideLastGuide with no delay.
            if (System.Enum.IsDefined(typeof(Tags.GuideState), ((int)GuideControl.Instance.GuideState + 1)))
            {
                GuideControl.Instance.GuideState = (Tags.GuideState)((int)GuideControl.Instance.GuideState + 1);
            }
            else
            {
                StartCoroutine(GuideControl.Instance.HideLastGuide(0f));
            }
        }
    }
}
