/*
 * Connects the game to an Android payment layer. OnClick_Pay asks the current Unity activity to
 * run CallPay, and string callbacks then return the order id, success, failure and query results
 * to this component. SetPayProp must fill PayProp before a purchase so that OnPay_Succeed knows
 * what to grant. Coins go to PersonSystem money, and any other prop type goes to PersonSystem
 * props and to whichever prop bar or power-up list is open. Awake stores one instance that other
 * scripts reach through Instance.
 */
using UnityEngine;
using static Tags;
using UnityEngine.UI;

public class UnityAndroidExchange : MonoBehaviour
{
    /// <summary>
    /// /安卓接口
    /// </summary>
    #region Func Constant

    static string channel = "360";

    static string appkey = "YOUR_APP_KEY";
    #endregion Func Constant
    /// <summary>
    /// Only the first component to wake sets this, so Instance keeps pointing at that one even if
    /// more copies exist.
    /// </summary>
    private static UnityAndroidExchange instance;
    public Prop PayProp;

    private string OrderId;

    public static UnityAndroidExchange Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Writes into the existing PayProp object instead of replacing it, so PayProp has to be
    /// assigned before this is called.
    /// </summary>
    public void SetPayProp(Prop.PropTypes _PropType,
        int _PropNums, int _ExtraNums)
    {
        PayProp.PropType = _PropType;
        PayProp.PropNums = _PropNums;
        PayProp.ExtraNums = _ExtraNums;
    }
    void Start()
    {
    }
    public void OnClick_Pay()
    {
        AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Passes six arguments to CallPay on the activity. The amount is converted to a long, so
        // 10.0 becomes 10.
        jo.Call("CallPay", new object[] { "商品名", "商户系统订单号", System.Convert.ToInt64(10.0), "1", "url", "buyer@mail.example" });//10元=10.0   1元=1.0

    }
    /// <summary>
    /// 支付预订单号的回调
    /// </summary>
    /// <param name="orderId"></param>
    private void OnPay_OrderId(string orderId)
    {
        // OnClick_Enquiries passes this value to the query call; until an order id arrives it
        // stays null.
        OrderId = orderId;//记录，以便查询使用
        print("订单号为：" + orderId);//测试的时候可以用下Log
    }


    /// <summary>
    /// 原生的支付成功回调，查询成功后，才是真正支付成功
    /// </summary>
    /// <param name="s"></param>
    private void OnPay_Succeed(string s)
    {
        print("Pay Succeed");
        if (PayProp != null)
        {
            // Coin purchases credit PropNums plus ExtraNums, so 100 plus 20 gives 120 coins. The
            // other branch passes only PropNums to SetProps and ignores ExtraNums.
            if (PayProp.Name == "金币")
            {
                PersonSystem.SetMoney(JINBI, PayProp.PropNums+
                    PayProp.ExtraNums);
                // The store menu is hidden together with the buy window, and only when the buy
                // window was showing.
                if (UIBuyWindowInfo.Instance != null && UIBuyWindowInfo.Instance.go_Menu.activeSelf)
                {
                    UIBuyWindowInfo.Instance.go_Menu.SetActive(false);
                    UIStore.Instance.go_Menu.SetActive(false);
                }
                //立即刷新界面
                if (LevelsControl.Instance != null)
                    StartCoroutine(LevelsControl.Instance.IniPersonMess());
            }
            else
            {
                PersonSystem.SetProps(PayProp.PropType, PayProp.PropNums);
                if (UIProp.Instance != null && UIBuyWindowInfo.Instance != null)
                {
                    if (UIBuyWindowInfo.Instance.go_Menu.activeSelf)
                    {
                        UIBuyWindowInfo.Instance.go_Menu.SetActive(false);
                        //关闭购买窗口
                        if (PayProp.PropType == Prop.PropTypes.ADDSTEPS)
                        {
                            Debug.Log("使用库存道具");
                            // A bought add-steps prop is used at once. One is taken from storage,
                            // the add-steps window is hidden, every ADDSTEPS entry in the bar list
                            // is lowered by one, and the bar is redrawn.
                            PersonSystem.UseProp(Prop.PropTypes.ADDSTEPS);
                            UIUsingAddStepsWindowInfo.Instance.Hide();
							//数据库中移除一个额外加步道具
							System.Collections.Generic.List<Prop> _props = UIProp.Instance.dataManager.GetData();
							for (int i = 0; i < _props.Count; i++)
							{
								if (_props[i].PropType == Prop.PropTypes.ADDSTEPS) {
									_props[i].PropNums--;
								}
							}
							UIProp.Instance.Show(_props);
                            //使用过加5步道具
                            nextimage.Instance.UseAddSteps = true;
                            nextimage.Instance.BeginIni = true;
                            //相机后退一步
                            GameManager.Instance.AddSteps(5);
                            //显示绷力线
                            GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = true;
                        }
                        //显示已有的道具，并将购买的增加
                        System.Collections.Generic.List<Prop> barProps = UIProp.Instance.dataManager.GetData();
                        // Adds the bought quantity to each bar entry of the same type, then
                        // redraws the bar and hides the operation mask.
                        for (int i = 0; i < barProps.Count; i++)
                        {
                            if (barProps[i].PropType == PayProp.PropType)
                            {
                                barProps[i].PropNums += PayProp.PropNums;
                            }
                        }
                        UIProp.Instance.Show(barProps);//立即刷新界面道具
                        UIProp.Instance.operationManager.go_Mask.SetActive(false);
                    }
                }//回到道具界面
                // This check runs after the prop-bar branch. If that branch already hid the buy
                // window, activeSelf is now false and this power-up update is skipped.
                if (UIAddPower.Instance != null)
                {
                    if (UIBuyWindowInfo.Instance.go_Menu.activeSelf)
                    {
                        UIBuyWindowInfo.Instance.go_Menu.SetActive(false);
                        //需要刷新道具状态
                        System.Collections.Generic.List<Prop> _props = UIAddPower.Instance.dataManager.GetPersonData();
                        for (int i = 0; i < _props.Count; i++)
                        {
                            if (_props[i].PropType == PayProp.PropType)
                            {
                                _props[i].PropNums += PayProp.PropNums;
                            }
                        }
                        // Stores the updated person list together with a fresh LoadAddPowerProps
                        // result, then operationManager.SetData refreshes the view.
                        UIAddPower.Instance.dataManager.SetData(GlobalSystem.LoadAddPowerProps(),
                            _props);
                        UIAddPower.Instance.operationManager.SetData();
                    }
                }//金币不够支付道具的购买
            }
        }
    }
    /// <summary>
    /// Marks the remove-ads window as paid and updates the ads state; neither s nor PayProp is
    /// read.
    /// </summary>
    private void PayForRemoveAdsSucceed(string s)
    {
        UIRemoveAdsWindow.Instance.PaySucceedforRemove = true;
        PersonSystem.SetShowAdsState();
    }

    /// <summary>
    /// 原生的支付失败回调
    /// </summary>
    /// <param name="reason"></param>
    private void OnPay_Fail(string reason)
    {
        print("Pay Fail," + reason);
    }
    /// <summary>
    /// 向服务器查询支付结果
    /// </summary>
    public void OnClick_Enquiries()
    {
        // Asks the static Java helper to look up the order id that OnPay_OrderId stored.
        AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("cn.bmob.pay.UnityHelper");
        jc.CallStatic("query", OrderId, "Main Camera");
    }
    private void OnQuery_Succeed(string state)
    {
        print("query Succeed : " + state);
        //state为事先通过支付接口传递过来的值。
    }
    private void OnQuery_Fail(string reason)
    {
        print("query Fail, " + reason);
    }

    /// <summary>
    /// /调用java传回值
    /// </summary>
    /// <param name="str"></param>
    public void Test2(string str)
    {
    }

}
