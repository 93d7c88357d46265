/*
 * Confirm dialog for buying a prop. SetData reads the Prop from the data manager and fills in the
 * price text, icon and count; the buttons then either pay or close. A purchase checks and deducts
 * the JINBI balance through PersonSystem and adds the props. For ADDSTEPS it also uses one prop at
 * once to give five extra steps, then refreshes the UIProp list. isFinish decides whether closing
 * leads to the fail window.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 行为管理，向父物体反馈
/// </summary>
public class UIBuyWindowInfoOperationManager : MonoBehaviour {

    public UIBuyWindowInfoDataManager dataManager;
    private Prop data;
    public Text txt_Content;
    public Image img_Prop;
    public Sprite[] icons;
    public Text txt_PropNums;
    /// <summary>
    /// When this is 1, closing the dialog shows the fail window for the current level.
    /// </summary>
    private int isFinish;

    public void SetData( int _isFinish )
    {
        isFinish = _isFinish;
        data = dataManager.GetData();
        // An RMB prop without AddPower shows Price and the fixed icon icons[6]. Any other prop
        // shows RMBPrice and the icon for its type, so icons needs at least seven entries.
        if(data.Money == Tags.RMB && data.AddPower == 0)
        {
            txt_Content.text = "确定花费" + data.Price + "金币购买道具吗？";
            img_Prop.sprite = icons[6];
        }
        else {
            txt_Content.text = "确定花费" + data.RMBPrice + "金币购买道具吗？";
            img_Prop.sprite = GetIcons(data.PropType.ToString());
        }
        txt_PropNums.text = data.PropNums + "";
    }

    private Sprite GetIcons(string icon)
    {
        // The PropType name is parsed as a Tags.Props member, so Enum.Parse throws on a name
        // Tags.Props lacks. A parsed member not listed here falls back to icons[0].
        if((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.BOOM)
        {
            return icons[0];
        }
        else if ((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.ADDSTEPS)
        {
            return icons[1];
        }
        else if ((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.CHANGE)
        {
            return icons[2];
        }
        else if ((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.XPOWER)
        {
            return icons[3];
        }
        else if ((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.XXPOWER)
        {
            return icons[4];
        }
        else if ((Tags.Props)Enum.Parse(typeof(Tags.Props), icon) == Tags.Props.XXXPOWER)
        {
            return icons[5];
        }
        else
        {
            return icons[0];
        }
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    public void OnClick_PayTrPay()
    {
        // The purchase is paid in JINBI, whatever currency the prop had.
        data.Money = Tags.JINBI;
        // A balance equal to the price is enough.
        if(PersonSystem.LoadMoney(Tags.JINBI) >= data.Price)
        {
            UIBuyWindowInfo.Instance.go_Menu.SetActive(false);
            // SetMoney is given the negated price, which takes the price off the balance.
            PersonSystem.SetMoney(Tags.JINBI, -1 * data.Price);
            PersonSystem.SetProps(data.PropType, data.PropNums);
            if(data.PropType == Prop.PropTypes.ADDSTEPS)
            {
                Debug.Log("使用库存道具");
                PersonSystem.UseProp(Prop.PropTypes.ADDSTEPS);
                UIUsingAddStepsWindowInfo.Instance.Hide();
                List<Prop> currentData = UIProp.Instance.dataManager.GetData();
                for(int i = 0;  i < currentData.Count; i++)
                {
                    if(currentData[i].PropType == Prop.PropTypes.ADDSTEPS)
                    {
                        // The shown count drops by one here and rises by PropNums below; for
                        // example, buying 3 ADDSTEPS shows 2 more than before.
                        currentData[i].PropNums -= 1;
                    }
                }
                UIProp.Instance.Show(currentData);
                nextimage.Instance.UseAddSteps = true;
                nextimage.Instance.BeginIni = true;
                // These five steps come from the one prop used just above.
                GameManager.Instance.AddSteps(5);
                GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true; 
            }
            List<Prop> lastData = UIProp.Instance.dataManager.GetData();
            for(int i = 0;i<lastData.Count;i++)
            {
                if(lastData[i].PropType == data.PropType)
                {
                    // Only the shown list changes here; PersonSystem was already updated above.
                    lastData[i].PropNums += data.PropNums;
                }
            }
            UIProp.Instance.Show(lastData);
            UIProp.Instance.operationManager.go_Mask.SetActive(false);
        }
        else
        {
            // Without enough coins nothing is deducted; a message shows and the dialog closes.
            DataCache.Instance.ShowText("金币不足",true);
            UIBuyWindowInfo.Instance.Hide();
        }
    }

    /// <summary>
    /// 关闭菜单
    /// </summary>
    public void OnClick_Close()
    {
        UIBuyWindowInfo.Instance.Hide();
        // UIProp may be absent from the scene, hence the null check before its mask is touched.
        if(UIProp.Instance != null)
        {
            if(UIProp.Instance.operationManager.go_Mask.activeSelf == true)
            {
                UIProp.Instance.operationManager.go_Mask.SetActive(false);
            }
        }
        if(isFinish == 1)
        {
            // levelname must be a number, or int.Parse throws.
            UIFailWindowInfo.Instance.Show(int.Parse(GameManager.Instance.levelname));
        }
    }
}
