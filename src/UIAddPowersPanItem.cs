/*
 * Drives one row of the add-energy popup. SetData shows either the owned count with a use button,
 * or the price and currency icon with a buy button. Using a prop adds its energy, clamped to the
 * limit, and saves it to PlayerPrefs. It then decrements the cached owned count and redraws the
 * popup through the operation manager. Buying checks the stored balance and deducts the price,
 * grants the prop and updates the top-bar label. It then reopens the popup so both lists are
 * reloaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 增加能量Item
/// </summary>
public class UIAddPowersPanItem : MonoBehaviour {

    public GameObject go_num;
    public Text txt_Num;
    public Image img_Prop;
    /// <summary>
    /// Indexed by energy prop: 0 for XPOWER, 1 for XXPOWER, 2 for XXXPOWER.
    /// </summary>
    public Sprite[] icons;
    public GameObject go_btn_buy;
    public GameObject go_btn_use;

    public Image img_iconMoney;
    /// <summary>
    /// Currency icons: 0 for Tags.YINBI, 1 for Tags.JINBI, 2 for Tags.RMB.
    /// </summary>
    public Sprite[] icons_Money;
    public Text txt_Price;

    /// <summary>
    /// The shop entry: price, currency, energy amount and the quantity granted on purchase.
    /// </summary>
    Prop data;
    /// <summary>
    /// The player's owned entry of the same type; its PropNums decides the row's layout.
    /// </summary>
    Prop PersonData;
    public void SetData(Prop _data,Prop _PersonData)
    {
        data = _data;
        PersonData = _PersonData;
        // Owned count above zero gives a use row, otherwise a buy row.
        if(PersonData.PropNums>0)
        {
            ShowPropNums();
            ShowBtnUse();
            HideBtnBuy();

            txt_Num.text = PersonData.PropNums+"";
            // At full energy (30) the use button stays visible but its Button component is
            // disabled, so clicks do nothing; below it, a reused row's button works again.
            go_btn_use.GetComponent<Button>().enabled = true;
            if (Physicalpower.heartnum >= Tags.PHYSICALPOWER_LIMIT)
            {
                go_btn_use.GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            HidePropsNums();
            HideBtnUse();
            ShowBtnBuy();

            // A currency outside the three cases leaves the previous icon and price text in place
            // on a reused row.
            switch (_data.Money)
            {
                case Tags.YINBI:
                    img_iconMoney.sprite = icons_Money[0];
                    txt_Price.text = data.Price+"";
                    int _yb = PersonSystem.LoadMoney(Tags.YINBI);
                    break;
                case Tags.JINBI:
                    img_iconMoney.sprite = icons_Money[1];
                    txt_Price.text = data.Price + "";
                    int _jb = PersonSystem.LoadMoney(Tags.JINBI);
                    break;
                case Tags.RMB:
                    img_iconMoney.sprite = icons_Money[2];
                    // Real-money prices get a fixed ".00", so a price of 6 shows "6.00".
                    txt_Price.text = data.Price+".00";
                    break;
                default:
                    break;
            }
        }
        // The icon is chosen from the shop entry's type, in both row layouts.
        img_Prop.sprite = GetIcon(_data.PropType.ToString());
    }
    Sprite GetIcon(string _propType)
    {
       
        // The PropType name is parsed into Tags.Props; Enum.Parse throws for a name that
        // Tags.Props does not define.
        switch ((Tags.Props)System.Enum.Parse(typeof(Tags.Props), _propType))
        {
            case Tags.Props.XPOWER:
                return icons[0];
            case Tags.Props.XXPOWER:
                return icons[1];
            case Tags.Props.XXXPOWER:
                return icons[2];
            default:
                return icons[0];
        }
    }
    void ShowPropNums()
    {
        go_num.SetActive(true);
    }
    void HidePropsNums()
    {
        go_num.SetActive(false);
    }
    void ShowBtnUse()
    {
        go_btn_use.SetActive(true);
    }
    void HideBtnUse()
    {
        go_btn_use.SetActive(false);
    }
    void ShowBtnBuy()
    {
        go_btn_buy.SetActive(true);
    }
    void HideBtnBuy()
    {
        go_btn_buy.SetActive(false);
    }

    public void Onclick_Use()
    {
        // Clamps to the limit: with a limit of 30, 25 + 10 gives 30 and 10 + 5 gives 15.
        if ((Physicalpower.heartnum+data.AddPower) >= Tags.PHYSICALPOWER_LIMIT)
        {
            Physicalpower.heartnum = Tags.PHYSICALPOWER_LIMIT;
        }
        else
        {
             Physicalpower.heartnum+=data.AddPower;
        }
        // Energy is saved under the "tili" key so it survives a restart.
        PlayerPrefs.SetInt("tili", Physicalpower.heartnum);
        Debug.Log(data.PropType);
        PersonSystem.UseProp(data.PropType);
        // This is the same list the data manager holds, so decrementing here changes the count the
        // next redraw shows.
        List<Prop> PersonProps = UIAddPower.Instance.dataManager.GetPersonData();
        for (int i = 0; i < PersonProps.Count; i++)
        {
            if (PersonProps[i].PropType == data.PropType)
            {
                PersonProps[i].PropNums--;
            }
        }
        //刷新
        UIAddPower.Instance.operationManager.SetData();
    }
    public void Onclick_Buy()
    {
        switch (data.Money)
        {
            case Tags.YINBI:
                int _yb = PersonSystem.LoadMoney(Tags.YINBI);
                
                    // Affordable when price ≤ balance, so a price of 120 with a balance of 120
                    // still succeeds.
                    if (data.Price <= _yb)
                    {
                        // SetMoney receives a negative amount to deduct the price.
                        PersonSystem.SetMoney(Tags.YINBI, -1f * data.Price);
                        // Grants the quantity given by the shop entry's PropNums, not just one.
                        PersonSystem.SetProps(data.PropType, data.PropNums);
                        Debug.Log("使用银币购买成功,稍后刷新UI");
                        DataCache.Instance.ShowText("购买" + data.Name + "成功", false);
                        // The label is computed from the balance read before the deduction: 500 −
                        // 120 shows "380".
                        GameObject.Find("Canvas/Main/Levels/Top/YinBi/Txt_Yinbi").GetComponent<Text>().text = _yb-data.Price+"";

                    // Reopening reloads both prop lists from storage, so the new owned count
                    // appears on the row.
                    UIAddPower.Instance.Onclick_Show();
                }
                    else
                    {
                        DataCache.Instance.ShowText("银币不足", true);
                        Debug.Log("银币余额不足，选择是否使用金币代为支付,讲道理不会进入该步骤");
                    }

                break;
            case Tags.JINBI:
                int _jb = PersonSystem.LoadMoney(Tags.JINBI);
               
                    if (data.Price <= _jb)
                    {
                        PersonSystem.SetMoney(Tags.JINBI, -1f * data.Price);
                        PersonSystem.SetProps(data.PropType, data.PropNums);
                        Debug.Log("使用金币购买成功,稍后刷新UI");
                        DataCache.Instance.ShowText("购买" + data.Name + "成功", false);
                    GameObject.Find("Canvas/Main/Levels/Top/JinBi/Txt_Jinbi").GetComponent<Text>().text = _jb - data.Price+"";
                    UIAddPower.Instance.Onclick_Show();
                    }
                    else
                    {
                    DataCache.Instance.ShowText("金币不足", true);
                    Debug.Log("金币余额不足，跳转到商店充值界面,讲道理不会进入该步骤");
                    }
                break;


            case Tags.RMB:
                // Real-money purchases are handed to the buy window with this shop entry instead
                // of being deducted here.
                UIBuyWindowInfo.Instance.Show(data);

                break;
            default:
                break;
        }
    }
}
