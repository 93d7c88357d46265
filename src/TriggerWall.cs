/*
 * Ends the round when a ball touches this trigger wall, unless the pass window is already showing.
 * In that case it opens the fail window for the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerWall : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D collision)
	{
        // Only colliders tagged "Balls" count, and a hit after the pass menu is active does not
        // open the fail window.
        if (collision.tag == "Balls"&&!UIPassWindowInfo.Instance.go_Menu.activeSelf)
        {
            Debug.Log("触壁 游戏结束");
            StartCoroutine(ShowFailWindowInfo());
        }
    }
    IEnumerator ShowFailWindowInfo()
	{
        // Waiting zero seconds still resumes on a later frame, so the fail window opens outside
        // the physics callback.
        yield return new WaitForSeconds(0);
        UIFailWindowInfo.Instance.Show(MapControl.Level);
    }
}
