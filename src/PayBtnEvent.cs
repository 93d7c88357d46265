using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the purchase confirmation for the clicked shop item from the global prop data, not from
/// the button's own Prop copy; a real-money pack, which that data does not hold, uses its own copy.
/// </summary>
public class PayBtnEvent : MonoBehaviour
{
    public void OnClick() 
    {
        Debug.Log(this.GetComponent<Prop>().ID+this.GetComponent<Prop>().Name);
        
        Prop NowProp = this.GetComponent<Prop>().Money == Tags.RMB ? this.GetComponent<Prop>() : GlobalSystem.LoadOneGlobalProps(this.GetComponent<Prop>().ID);

        string text_Confirm = "确认花费：" + NowProp.Price;
        // Money selects the currency: 0 silver, 1 gold, 2 real money. Real-money items skip the
        // confirm panel and open the buy window.
        if (NowProp.Money == Tags.YINBI)
        {
           text_Confirm+="银币";
        }
        else if( NowProp.Money == Tags.JINBI)
        {
            text_Confirm+="金币";
        }
        else if(NowProp.Money == Tags.RMB)
        {
            text_Confirm+="元人民币";
        }
        

        text_Confirm += "购买商品：x"+NowProp.PropNums;
        if (NowProp.ExtraNums == 0)
        {
            text_Confirm += "";
        }
        else
        {
            // Bonus items are appended to the count, for example "x10+2".
            text_Confirm = text_Confirm+"+" + NowProp.ExtraNums;
        }

        text_Confirm+= NowProp.Name;

        if(NowProp.Money != Tags.RMB)
        {
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps").transform.Find("Confirm/Content").GetComponent<Text>().text = text_Confirm;
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps").transform.Find("Confirm").GetComponent<PayEvent>().prop = NowProp;
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps").transform.Find("Confirm").gameObject.SetActive(true);
        }else if(NowProp.Money == Tags.RMB)
        {
            UnityAndroidExchange.Instance.SetPayProp(NowProp.PropType, NowProp.PropNums, NowProp.ExtraNums);
            UIBuyWindowInfo.Instance.Show(NowProp,0);
        }
       
    }
}
