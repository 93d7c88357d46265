/*
 * Singleton controller for the add-energy popup. Onclick_Show opens it, loads the purchasable
 * energy props and the player's owned ones, and passes them to the data manager. The operation
 * manager then draws the rows. Hide starts the upward animation on the menu and mask. Update
 * deactivates the popup once the "ImUpMove" state has finished.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加号界面
/// </summary>
public class UIAddPower : MonoBehaviour {
    static UIAddPower instance;
    public static UIAddPower Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject go_Menu;
    public GameObject Menu;
    public GameObject Mask;
    
    public UIAddPowerDataManager dataManager;
    public UIAddPowerOperationManager operationManager;
	// Use this for initialization
	void Awake () {
        // The first instance to wake keeps the static slot; later copies are ignored.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Onclick_Show()
    {
        go_Menu.SetActive(true);
         // The shop list comes from GlobalSystem and the owned counts from PersonSystem; both go
         // to the data manager before the operation manager reads them.
         List<Prop> AddPowerProps = GlobalSystem.LoadAddPowerProps();
        List<Prop> AddPersonProps = PersonSystem.LoadAddStepProps();

        dataManager.SetData(AddPowerProps,AddPersonProps);
        operationManager.SetData();
    }
    public void Hide()
    {
        // Hide only starts the animation; the popup stays active until Update sees the animation
        // end.
        Menu.GetComponent<UpAnimScr>().UpAnim();
        Mask.GetComponent<UpAnimScr>().UpAnim();
    }

    // Update is called once per frame
    public void Update () {
        // Polls layer 0 of the menu's animator each frame; when "ImUpMove" has played through, the
        // whole popup is switched off.
        AnimatorStateInfo info = Menu.GetComponent<UpAnimScr>().anim.GetCurrentAnimatorStateInfo(0);
        if (info.normalizedTime >= 1.0f && info.IsName("ImUpMove"))
        {
            go_Menu.SetActive(false);
        }
    }
}
