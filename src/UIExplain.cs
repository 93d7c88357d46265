/*
 * Popup explaining a bag prop, placed at the tapped position. The use button appears only for
 * owned energy props. Using one adds energy clamped to the limit and saves it. It then decrements
 * the bag's cached count and redraws the bag. Each press is checked against the selected UI
 * object's tag, and the result is kept in ClickOnExplain. UIBagOperationManager reads that flag to
 * decide whether a background click should close this window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 道具解释界面
/// </summary>
public class UIExplain : MonoBehaviour  , IPointerExitHandler {
    static UIExplain instance;
    public static UIExplain Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject go_Menu;
    public Text txt_Name;
    public Text txt_Content;
    public GameObject go_Btn_Use;
    Prop data;
    /// <summary>
    /// The use button's visibility is computed by ifCanUse instead of read from this field.
    /// </summary>
    bool canUse = false;
    /// <summary>
    /// Read by UIBagOperationManager.OnPointerClick; true keeps the window open when the press
    /// landed on an object tagged "ExplainWindows".
    /// </summary>
    public bool ClickOnExplain;     //解释上面有触控
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show(Prop _data ,Vector3 _pos)
    {
        Debug.Log(_pos);

        data = _data;
        go_Menu.SetActive(true);
        // Set on every Show, so a window reused for a non-energy prop hides the button again.
        if (ifCanUse())
        {
            go_Btn_Use.SetActive(true);
        }
        else
        {
            go_Btn_Use.SetActive(false);
        }
        // Placed by localPosition, matching the local point computed in the explanation window's
        // RectTransform.
        go_Menu.transform.localPosition = _pos;
        Debug.Log(go_Menu.transform.position);

        txt_Name.text = _data.Name;
        txt_Content.text = _data.Describe;

    }

    bool ifCanUse()
    {
        // Requires at least one owned; only the three energy types return true, every other type
        // falls through to false.
        if (data.PropNums>0)
        {
            switch (data.PropType)
            {
                case Prop.PropTypes.BOOM:
                    break;
                case Prop.PropTypes.ADDSTEPS:
                    break;
                case Prop.PropTypes.CHANGE:
                    break;
                case Prop.PropTypes.XPOWER:
                    return true;
                case Prop.PropTypes.XXPOWER:
                    return true;

                case Prop.PropTypes.XXXPOWER:
                    return true;

                case Prop.PropTypes.NUM:
                    break;
                default:
                    break;
            }
        }
        return false;
    }

    public void OnClick_UseProps()
    {
        // At or above the limit nothing is used and no count changes.
        if(Physicalpower.heartnum >= Tags.PHYSICALPOWER_LIMIT)
        {
            Debug.Log("精力已满，无法使用");
        }
        else
        {
            Debug.Log(data.AddPower);
            // Clamps to the limit: with a limit of 30, 25 + 10 gives 30 and 10 + 5 gives 15.
            if ((Physicalpower.heartnum + data.AddPower) >= Tags.PHYSICALPOWER_LIMIT)
            {
                Physicalpower.heartnum = Tags.PHYSICALPOWER_LIMIT;
            }
            else
            {
                Physicalpower.heartnum += data.AddPower;
            }
            // Saved under the same "tili" key as the add-energy popup uses.
            PlayerPrefs.SetInt("tili", Physicalpower.heartnum);
            Debug.Log(data.PropType);
            PersonSystem.UseProp(data.PropType);
            // Decrements the bag's cached list in place so the redraw shows the new count without
            // reloading from PersonSystem.
            List<Prop> datas = UIBag.Instance.dataManager.GetData();
            for (int i = 0; i < datas.Count; i++)
            {
                if(datas[i].PropType == data.PropType)
                {
                    datas[i].PropNums--;
                }
            }
            UIBag.Instance.dataManager.SetData(datas);
            // The redraw blanks the slot when its count reaches zero, and blanking a slot also
            // hides this window.
            UIBag.Instance.operationManager.SetData();
        }
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }
    #region 点击或者拖动表格中 删除自己
    public void OnPointerExit(PointerEventData eventData)
    {
        
    }
    private void Update()
    {
        //不是点击Item点击背景
        //因为show过程中会触发mouse控制hide所以需要个bool判断点击的是不是Item点击过后触发bool 然后出现的时候判断bool
        //==true则是点击item否则是点击背景
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began
            &&go_Menu.activeSelf))
        {
            // Checks the EventSystem's selected object, so the flag follows whichever UI object
            // was last selected, not the raw hit position.
            if(EventSystem.current.currentSelectedGameObject!=null&& EventSystem.current.currentSelectedGameObject.tag == "ExplainWindows")
            {
                Debug.Log("保持显示");           //再点击解释框要保持
                ClickOnExplain = true ;
                //不点解释框
            }
            else
            {
                ClickOnExplain = false;
            }
        }
    }

    #endregion
}
