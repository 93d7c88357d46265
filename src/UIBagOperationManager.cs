/*
 * Bag screen logic. It draws slots through the panel, closes the bag, and shows the explanation
 * for a tapped slot at the pointer. It hides the explanation when the bag background is clicked
 * outside it or the list is dragged. A slot tap sets trigger and a background click clears it;
 * only while it is set does ShowUIExplain open the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 进入背包界面后对道具的操作逻辑
/// </summary>
public class UIBagOperationManager : MonoBehaviour,IPointerClickHandler {
    public UIBagDataManager dataManager;
    public UIBagsPan uiBagsPan;
    /// <summary>
    /// Set by a slot click just before ShowUIExplain and cleared by any click on the bag
    /// background.
    /// </summary>
    public bool trigger;                //触发后 脱标 没有触发点击摧毁解释
    Transform parent;
    public bool State_ExplainShow;//状态 展示说明
    // Use this for initialization
    void Start()
    {
        parent = GameObject.Find("Canvas/UIExplainWindow").transform;
    }
    public void SetData()
    {
        uiBagsPan.SetData(dataManager.GetData());
    }
    public void Onclick_Close()
    {
        UIBag.Instance.Hide();
    }
    #region  道具解释
    public void ShowUIExplain(Prop _data)
    {
        if (trigger)
        {
            Vector2 _pos = Vector2.one;
            // Converts the mouse's screen position into local coordinates of the explanation
            // window's RectTransform, using the main camera; that local point becomes the window's
            // position.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent.transform as RectTransform, Input.mousePosition, Camera.main, out _pos);
            UIExplain.Instance.Show(_data, _pos);
        }

    }

    //点击背包界面时 若不是点在解释框上则隐藏解释框
    public void OnPointerClick(PointerEventData eventData)
    {
        trigger = false;
        // ClickOnExplain is set in UIExplain.Update from the selected object's tag.
        if (!UIExplain.Instance.ClickOnExplain)//不是点解释框 摧毁解释框
        {
            UIExplain.Instance.Hide();
        }
    }
    #endregion

    #region 拖动
    /// <summary>
    /// Hides an open explanation while the scroll view is dragged, so it doesn't stay at a stale
    /// position.
    /// </summary>
    public void OnDragScrollView()
    {
        if (UIExplain.Instance.go_Menu.activeSelf)
        {
            UIExplain.Instance.Hide();
        }
    }
    #endregion

}
