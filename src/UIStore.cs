/*
 * Controls the store menu. Start wires each button: opening shows the menu on the prop tab,
 * closing hides it, and the tab buttons restyle the two tab labels. TurnToJinbi switches to the
 * pay tab and hides two panels found by scene path. Instance is set in Awake, so other scripts can
 * reach the store after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIStore : MonoBehaviour
{
    private static UIStore instance;

    public static UIStore Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        StoreBtn.onClick.AddListener(delegate
        {
            go_Menu.SetActive(true);
            ShowProp();
        });

        CloseStoreBtn.onClick.AddListener(delegate
        {
            go_Menu.SetActive(false);
        });

        TurnToJinbi.onClick.AddListener(delegate
        {
            
            ShowPay();
            // GameObject.Find returns only active objects, so both panels must be active when this
            // runs, or SetActive is called on null.
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/Confirm").SetActive(false);
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/TurnToJinBi").SetActive(false);
        });

        CanclePayBtn1.onClick.AddListener(delegate
       {
           GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/Confirm").SetActive(false);

       });

        CancleTurnToJinbiBtn.onClick.AddListener(delegate
        {
            GameObject.Find("Canvas/Main/Shopping/Menu/UIProps/TurnToJinBi").SetActive(false);
        });

        PropsBtn.onClick.AddListener(delegate
        {
            ShowProp();
            clickOnBtn(txt_Props, txt_Pay);
        });
    }

    #region Disable
    public void ShowProp()
    {
        clickOnBtn(txt_Props, txt_Pay);
        go_Props.SetActive(true);
    }


    /// <summary>
    /// The pay tab is shown only by hiding go_Props; no pay object is toggled here.
    /// </summary>
    public void ShowPay()
    {
        clickOnBtn(txt_Pay, txt_Props);
        go_Props.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The first text gets the darker colour and size 80, the second the lighter colour and size
    /// 60, so swapping the arguments selects the other tab. Channels are divided by 255 because
    /// Color takes 0 to 1; for example, 84/255 is about 0.33.
    /// </summary>
    public void clickOnBtn(Text clickText, Text tintText)
    {
        clickText.color = new Color(84f / 255f, 60f / 255f, 31f / 255f);
        clickText.fontSize = 80;

        tintText.color = new Color(155f / 255f, 128f / 255f, 98f / 255f);
        tintText.fontSize = 60;
    }


    public GameObject go_Menu;

    public Button StoreBtn;

    #region Disable
    public GameObject go_Props;

    public Button PropsBtn;
    public Text txt_Props;

    public Text txt_Pay;
    #endregion

    public Button CloseStoreBtn;

    public Button TurnToJinbi;

    public Button CancleTurnToJinbiBtn;
    public Button CanclePayBtn1;
}
