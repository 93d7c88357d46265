/*
 * Loads the Main scene asynchronously and drives a progress bar that moves at most one percent per
 * frame toward the load's reported progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILoading : MonoBehaviour
{
    
    public Slider slider_Progress;
    public Text txt_ShowProgress;
    private int nowProgress = 0;
    private AsyncOperation async;

    private void Start()
    {      
        ShowProgressBar("Main");
    }

    private void Update()
    {
        if (async == null)
            return;
        
        int toProgress;
        // While scene activation is held back, Unity reports progress no higher than 0.9, so 0.9
        // or more counts as 100; a progress of 0.45 gives 45.
        if (async.progress < 0.9f)
        {
            toProgress = (int)(async.progress * 100);
        }
        else
        {
            toProgress = 100;
        }

        if(nowProgress < toProgress)
        {
            nowProgress++;
        }

        slider_Progress.value = nowProgress / 100f;
        txt_ShowProgress.text = "Loading.." + (slider_Progress.value * 100f) + "%";

        // Activation is allowed only once the bar has counted up to 100, so the bar finishes
        // before the scene switches.
        if (nowProgress == 100)
        {          
            async.allowSceneActivation = true;      
        }
    }

    IEnumerator LoadScene(string sceneName)
    {
        async = SceneManager.LoadSceneAsync(sceneName);
        async.allowSceneActivation = false;

        yield return async;
    }

    public void ShowProgressBar(string sceneName)
    {
        StartCoroutine("LoadScene", sceneName);
    }

}
