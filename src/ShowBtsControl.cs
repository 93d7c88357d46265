/*
 * Toggles a button panel open and closed by playing the "ShowBtns" or "HideBtns" animator state on
 * each click. The bool records which state was played last. The "Speed" parameter is set to 1 on
 * every click.
 */
using UnityEngine;

public class ShowBtsControl : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// False means the next click plays "ShowBtns"; true means it plays "HideBtns".
    /// </summary>
    private bool isShow;
    public Transform btn_ShowBtns;
    AnimatorStateInfo animatorInfo;

    public void ShowBtnsOnClick()
    {
        if (!isShow)
        {
            Debug.Log("正放");
            animator.Play("ShowBtns");
            animator.SetFloat("Speed", 1f);
            isShow = true;
        }
        else
        {
            Debug.Log("倒放");
            animator.Play("HideBtns");
            animator.SetFloat("Speed", 1f);
            isShow = false;
        }

    }
    // Use this for initialization
    void Start()
    {
        animatorInfo = animator.GetCurrentAnimatorStateInfo(0);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
