/*
 * Fires the "Up" trigger on the assigned Animator whenever UpAnim is called.
 */
using UnityEngine;

public class UpAnimScr : MonoBehaviour
{
    public Animator anim;
	void Start ()
    {
	}
    public void UpAnim()
    {
        anim.SetTrigger("Up");
    }
}
