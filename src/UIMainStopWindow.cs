/*
 * Pause window. Show activates the root object. Hide plays the upward animation on the mask and
 * the menu. Update deactivates the root once the menu's animator has finished its ImUpMove state.
 * Quitting saves the current heart count, the exit time and the remaining timer, then closes the
 * application.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMainStopWindow : MonoBehaviour
{

    private static UIMainStopWindow instance;

    public static UIMainStopWindow Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject go_GameObject;
    public GameObject go_Menu;
    public GameObject go_Mask;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show()
    {
        go_GameObject.SetActive(true);
    }

    public void Hide()
    {
        go_Mask.GetComponent<UpAnimScr>().UpAnim();
        go_Menu.GetComponent<UpAnimScr>().UpAnim();
    }

    public void OnClick_Quit()
    {
        PersonSystem.SetPower(new Power { Num = Physicalpower.heartnum, LastExit = System.DateTime.Now.ToString(), residueMins = Physicalpower.TimeMinute, residueSecs = Physicalpower.TimeSeconds });

        Application.Quit();
    }

    public void Update()
    {
        AnimatorStateInfo info = go_Menu.GetComponent<UpAnimScr>().anim.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime of 1 or more means the state has played through at least once.
        if (info.normalizedTime >= 1f && info.IsName("ImUpMove"))
        {
            go_GameObject.SetActive(false);
        }
    }
}
