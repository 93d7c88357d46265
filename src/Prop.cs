using UnityEngine;

public class Prop : MonoBehaviour
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public string ID;
    /// <summary>
    /// 道具类型
    /// </summary>
    public PropTypes  PropType;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 拥有道具数量
    /// </summary>
    public int PropNums;
    /// <summary>
    /// 道具赠送数量
    /// </summary>
    public int ExtraNums;
    /// <summary>
    /// 银币价格
    /// </summary>
    public float Price;
    /// <summary>
    /// 人民币价格
    /// </summary>
    public float RMBPrice;
    /// <summary>
    /// 描述信息
    /// </summary>
    public string Describe;
    /// <summary>
    /// 金币数量
    /// </summary>
    public int Money;
    /// <summary>
    /// 增加精力值数量
    /// </summary>
    public int AddPower;
    /// <summary>
    /// 是否被选中
    /// </summary>
    public bool isChoosed;
    /// <summary>
    /// 是否足够购买
    /// </summary>
    public bool isCanBuy;
    /// <summary>
    /// 出现价格标记
    /// </summary>
    public GameObject ShowPrice;
    /// <summary>
    /// 道具来源
    /// </summary>
    public int PropComeFrom;
    
    /// <summary>
    /// The order matters wherever the values are stored or compared as ints.
    /// </summary>
    public enum PropTypes
    {
        BOOM,//摧毁
        ADDSTEPS,//增加步数
        CHANGE,//变化
        XPOWER,//增加精力值X次数
        XXPOWER,//增加精力值XX次数
        XXXPOWER,//增加精力值XXX次数
        NUM
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    /// <param name="prop"></param>
    public void iniProp(Prop prop, int PropComeFrom)
    {
        this.ID = prop.ID;
        this.PropType = prop.PropType;
        this.Name = prop.Name;
        this.PropNums = prop.PropNums;
        this.ExtraNums = prop.ExtraNums;
        this.Price = prop.Price;
        this.RMBPrice = prop.RMBPrice;
        this.Describe = prop.Describe;
        this.Money = prop.Money;
        this.AddPower = prop.AddPower;
        this.PropComeFrom = PropComeFrom;
    }
    // Use this for initialization
    void Start()
    {
        // A source of 1 starts out shown as selected.
        if (PropComeFrom == 1)
        {
            this.transform.Find("Choosed").gameObject.SetActive(true);
            isChoosed = true;
        }
    }
    /// <summary>
    /// With a source of 1 a click does nothing. Otherwise the click toggles selection. An owned
    /// prop is always usable; when none is owned, the silver price is checked.
    /// </summary>
    public void OnClick()
    {
        //判断是否是商店界面
        if (PropComeFrom != 1)
        {
            if (isChoosed)
            {
                //对于闯关界面，道具为被选中状态
                this.transform.Find("Choosed").gameObject.SetActive(false);
                isChoosed = false;
                // A prop not owned gives its silver price back to the panel's total.
                if (PropNums <= 0)
                    GameObject.Find("Canvas/Main/Levels").GetComponent<LevelsControl>().PropsPrices -= (int)Price;
            }
            else
            {
                if (PropNums > 0)
                {
                    // This value is overwritten by 3 just below, since isCanBuy is true here.
                    PropComeFrom = 2;
                    isCanBuy = true;
                }
                else
                {
                    isCanBuy = GameObject.Find("Canvas/Main/Levels").GetComponent<LevelsControl>().isCanBuy(Price);
                    // The panel's total holds the silver of the chosen props that are not owned.
                    if (isCanBuy)
                        GameObject.Find("Canvas/Main/Levels").GetComponent<LevelsControl>().PropsPrices += (int)Price;
                }
                
                if (isCanBuy)
                {
                    PropComeFrom = 3;
                    this.transform.Find("Choosed").gameObject.SetActive(true);
                    isChoosed = true;
                }
                else
                {
                    Debug.Log("对不起，银币不足，无法使用此道具 ==》跳转到商店界面");
                }
            }
        }
        
    }
}
