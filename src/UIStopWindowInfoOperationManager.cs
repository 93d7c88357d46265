/*
 * Pause menu buttons. SetData loads the level number and the effect and music flags, and shows the
 * off icon for each setting that is off. The toggles write those flags into Sound, and Play Again
 * and Exit reload the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIStopWindowInfoOperationManager : MonoBehaviour {

    private int LevelNums;
    private bool isVoiceOpen;
    private bool isMusicOpen;
    public GameObject go_isVoiceClose;
    public GameObject go_isMusicClose;

    public void SetData(int _data, bool _isVoiceOpen, bool _isMusicOpen)
    {
        LevelNums = _data;
        isVoiceOpen = _isVoiceOpen;
        isMusicOpen = _isMusicOpen;
        go_isVoiceClose.SetActive(!isVoiceOpen);
        go_isMusicClose.SetActive(!isMusicOpen);
    }

    /// <summary>
    /// Flips the flag and the off icon, and switches Sound's effects (music below) with them.
    /// </summary>
    public void Btn_OnClick_Voice()
    {
        if(isVoiceOpen)
        {
            Debug.Log("此处将音效关闭");
            go_isVoiceClose.SetActive(true);
            isVoiceOpen = false;
        }
        else
        {
            Debug.Log("此处将音效打开");
            go_isVoiceClose.SetActive(false);
            isVoiceOpen = true;
        }
        Sound.Instance.PlayVideo = isVoiceOpen;
    }

    public void Btn_OnClick_Music()
    {
        if(isMusicOpen)
        {
            Debug.Log("此处将音乐关闭");
            go_isMusicClose.SetActive(true);
            isMusicOpen = false;
        }
        else
        {
            Debug.Log("此处将音乐打开");
            go_isMusicClose.SetActive(false);
            isMusicOpen = true;
        }
        Sound.Instance.PlayMusic = isMusicOpen;
    }

    public void Btn_OnClick_Rule()
    {
        Debug.Log("点击查看游戏规则");
    }

    public void Btn_OnClick_PlayAgain()
    {
        // The pause left Time.timeScale at 0, and that value is global and survives a scene load,
        // so it is reset first or the new scene would start frozen.
        Time.timeScale = 1f;
        // Same command format as the other popups: the SHOWCHOOSELEVEL value, then "@", then the
        // level number.
        DataCache.Instance.Command = Tags.CommandType.SHOWCHOOSELEVEL + "@" + LevelNums;
        SceneManager.LoadScene("Main");
    }

    public void Btn_OnClick_Exit()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
}
