/*
 * Fail popup. Show opens it for a level number and plays the fail sound when sound effects are on.
 * Its buttons load scene 0, or reload Main with a command asking for that level again.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class UIFailWindowInfo : MonoBehaviour {

    private static UIFailWindowInfo instance;
    public GameObject Go_Menu;
    public Text txt_Level;

    /// <summary>
    /// Kept from Show so that Play Again can name the level.
    /// </summary>
    private int Levelnum;

    public static UIFailWindowInfo Instance
    {
        get
        {
            return instance;
        }
    }


    public void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    public void Show(int _data)
    {
        Go_Menu.SetActive(true);
        Levelnum = _data;
        txt_Level.text = "关卡" + _data;
        if(Sound.Instance.PlayVideo)
        {
            Sound.Instance.Play("失败");
        }
    }

    public void Hide()
    {
        Go_Menu.SetActive(false);
    }

    /// <summary>
    /// 返回至关卡界面
    /// </summary>
    public void Btn_OnClick_TurnToLevelPage()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    ///  重玩此关
    /// </summary>
    public void Btn_OnClick_PlayAgain()
    {
        // For level 7, the command is the SHOWCHOOSELEVEL value followed by "@7". It is set before
        // the scene loads.
        DataCache.Instance.Command = Tags.CommandType.SHOWCHOOSELEVEL + "@"+Levelnum;
        SceneManager.LoadScene("Main");
    }
}
