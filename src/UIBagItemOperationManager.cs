/*
 * Click handler on a bag slot. It marks the click as a slot tap and asks the bag's operation
 * manager to open the explanation for this slot's prop at the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 背包道具
/// </summary>
public class UIBagItemOperationManager : MonoBehaviour,IPointerClickHandler {
    Transform parent;
    Prop data;
    // Use this for initialization
    void Start () {
        parent = GameObject.Find("Canvas/UIExplainWindow").transform;
    }
    public void SetData(Prop _data)
    {
        data = _data;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("当前触摸在UI上");
        // Must be set before ShowUIExplain, which does nothing while trigger is false.
        UIBag.Instance.operationManager.trigger = true;
        UIBag.Instance.operationManager.ShowUIExplain(data);

    }

}
