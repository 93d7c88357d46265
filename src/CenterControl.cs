/*
 * Ends the opening coin-drop animation: each frame it polls this object's Animator and waits for
 * "CenterRollingAnimation" to reach its end. It then switches off the Animator and itself, so the
 * completion work runs once. It sets the shared GameManager flag, and on a first-ever login at
 * level 1 it starts the guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 掉落金币噢
/// </summary>
public class CenterControl : MonoBehaviour
{
    public Animator ani_Center;
    // Use this for initialization
    void Start()
    {
        //金币掉落入口
        StartCoroutine(StopPlay());
    }
    IEnumerator StopPlay()
    {
        yield return new WaitForSeconds(3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Layer 0 is the only layer checked; normalizedTime reaches 1 when one full pass of the
        // state has played.
        AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (info.normalizedTime >= 1f && info.IsName("CenterRollingAnimation"))
        {
            // Disabling both the Animator and this component stops the polling, so the flag and
            // the guide start are not repeated on later frames.
            GetComponent<Animator>().enabled = false;
            enabled = false;

            GameManager.Instance.AniPlayEnd = true;//是否金币动画播完 动画播完方可让球出现

            // LoginBefore is set right after starting the guide, so the guide is started at most
            // once for a player.
            if (!DataCache.Instance.LoginBefore && MapControl.Level == 1)
            {
                GuideControl.Instance.StartGuide();
                DataCache.Instance.LoginBefore = true;
            }
        }
    }
}
