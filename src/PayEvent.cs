/*
 * Confirms a shop purchase for the prop that the item button assigned before opening this panel.
 * Silver and gold purchases deduct the price through PersonSystem, grant the props, update the
 * balance label and close the panel. If silver is short, the prop is repriced in gold and the
 * panel stays open. If gold is short, the panel closes with a message. Real-money props go to the
 * buy window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayEvent : MonoBehaviour
{
    /// <summary>
    /// These hold the balance read at click time, used to compute the new label after spending.
    /// </summary>
    int YinBi;
    int JinBi;
    public Prop prop;
    public Text ShowJinBi;
    public Text ShowYinBi;
    public Text texttest;
    public Text ShowUseJinbiInstead;

    /// <summary>
    ///确认支付，刷新余额并变成对应道具 
    /// </summary>
    public void OnClick()
    {   
        Debug.Log("pay");
        if (prop.Money == Tags.YINBI)
        {
            YinBi = PersonSystem.LoadMoney(Tags.YINBI);
            if (prop.Price <= YinBi)
            {
                PersonSystem.SetMoney(Tags.YINBI, -1*prop.Price);
                PersonSystem.SetProps(prop.PropType, prop.PropNums);
                Debug.Log("使用银币购买成功,稍后刷新UI");
                DataCache.Instance.ShowText("购买获得" + prop.PropNums + prop.Name, true);
                // The label is computed from the balance read before spending; for example, 500
                // silver with a price of 120 shows 380.
                ShowYinBi.text = YinBi - prop.Price + "";
                GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/Confirm").gameObject.SetActive(false);
                return;
            }
            else
            {
                Debug.Log("银币余额不足，选择是否使用金币代为支付");
                // When silver is short the same prop is switched to gold at one hundredth of the
                // price, rounded to whole coins and at least one. For example, 250 silver becomes
                // 2.5, which shows as "2" or "3" depending on the rounding. The panel stays open,
                // so the next click pays in gold.
                ShowUseJinbiInstead.text = "您的银币余额不足，是否选择花费：" + System.Math.Max(1f, float.Parse((prop.Price / 100f).ToString("f0"))) + "金币购买？";
                prop.Money = Tags.JINBI;
                prop.Price = System.Math.Max(1f, float.Parse((prop.Price / 100f).ToString("f0")));
            }
        }
        else if(prop.Money == Tags.JINBI)
        {
            JinBi = PersonSystem.LoadMoney(Tags.JINBI);
            if (prop.Price <= JinBi)
            {
                PersonSystem.SetMoney(Tags.JINBI, -1*prop.Price);
                PersonSystem.SetProps(prop.PropType, prop.PropNums);
                Debug.Log("使用金币购买成功,稍后刷新UI");

                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

                DataCache.Instance.ShowText("购买获得" + prop.PropNums + prop.Name, true);
                ShowJinBi.text = JinBi - prop.Price + "";
                GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/Confirm").gameObject.SetActive(false);
                return;
            }else
            {
                // A gold shortage closes the panel without charging anything.
                GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/Confirm").gameObject.SetActive(false);
                DataCache.Instance.ShowText("金币不足", true);
                return;
            }
        }
        else if(prop.Money == Tags.RMB)
        {
            // Real-money props are not charged here; the buy window handles them.
            UIBuyWindowInfo.Instance.Show(prop, 0);
            return;
        }
    }
}
