/*
 * Singleton controller for the bag screen. Show opens it, loads the player's props into the data
 * manager and has the operation manager draw the slots. Hide fires the "PutAway" trigger. Update
 * closes both the bag and any explanation once "BagAnimTwo" finishes.
 */
using UnityEngine;
/// <summary>
/// 背包
/// </summary>
public class UIBag : MonoBehaviour {

    static UIBag instance;
    public static UIBag Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    public GameObject go_Menu;
    public UIBagDataManager dataManager;
    public UIBagOperationManager operationManager;
    public GameObject Menu;
    public void Show()
    {
        go_Menu.SetActive(true);
        dataManager.SetData(PersonSystem.LoadProps());
        operationManager.SetData();
    }
    public void Hide()
    {
        // Hide only starts the animation; go_Menu stays active until Update sees it end.
        Menu.GetComponent<Animator>().SetTrigger("PutAway");
    }

    private void Update()
    {
        AnimatorStateInfo info = Menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // Layer 0 is polled every frame; when "BagAnimTwo" has played through, the explanation is
        // hidden too, so it does not outlive the bag.
        if (info.normalizedTime >= 1f && info.IsName("BagAnimTwo"))
        {
            UIExplain.Instance.Hide();
            go_Menu.SetActive(false);
        }
    }
}
