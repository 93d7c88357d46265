/*
 * Keeps one audio player alive across scene loads; any later copy destroys itself in Awake. Clips
 * are found by name in Clips: Play sends a clip to audioSourceVideo, while PlayLoop and
 * StopPlayOne use audioSourceMusic. Setting PlayMusic starts or stops the looping music through
 * Audio_OnMusicChanged, which Start subscribes before switching music on.
 */
using System;
using UnityEngine;

public class Sound : MonoBehaviour {

    public AudioSource audioSourceMusic;
    public AudioSource audioSourceVideo;

    private static Sound instance;

    public static Sound Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        if (instance != null)
        {
            // A second copy removes its whole GameObject and leaves the existing instance in
            // place.
            GameObject.Destroy(this.gameObject);
            return;
        }
        instance = this;

        // Here DontDestroyOnLoad is the bool field, while the call on the next line is Unity's
        // static method.
        if (DontDestroyOnLoad)
            GameObject.DontDestroyOnLoad(this);
    }

    public bool PlayVideo = false;


    public bool playMusic = false;
    public bool PlayMusic
    {
        get
        {
            return playMusic;
        }
        set
        {
            playMusic = value;
            // The setter calls the handler directly instead of raising the event, so a subscriber
            // only has to exist; Start subscribes before setting PlayMusic.
            if (OnMusicChanged != null)
            {
                Audio_OnMusicChanged(playMusic);
            }
        }
    }

    public event Action<bool> OnVideoChanged;
    public event Action<bool> OnMusicChanged;
    void Audio_OnMusicChanged(bool playmusic)
    {
        if (playmusic)
        {
            Debug.Log("播放");
            PlayLoop("背景音乐");
        }
        else
        {
            Debug.Log("关闭播放");
            StopPlayOne("背景音乐");
        }

    }
    // Use this for initialization
    void Start()
    {
        OnMusicChanged += Audio_OnMusicChanged;
        PlayVideo = true;
        PlayMusic = true;
    }

    public AudioClip[] Clips;
    public bool DontDestroyOnLoad = true;

    public void Play(string name)
    {
        AudioClip clip = null;
        // The first clip whose name matches exactly is used, and an unknown name does nothing.
        foreach (AudioClip c in Clips)
        {
            if (c.name == name)
            {  //关联，通过名字对应
                clip = c;
                break;
            }
        }
        if (clip != null)
        {
            audioSourceVideo.clip = clip;
            audioSourceVideo.Play();
        }


    }

    //停止播放
    public void StopPlayOne(string name)
    {
        AudioClip clip = null;
        foreach (AudioClip c in Clips)
        {
            if (c.name == name)
            {  //关联，通过名字对应
                clip = c;
                break;
            }
        }
        if (clip != null)
        {
            audioSourceMusic.clip = clip;
            audioSourceMusic.Stop();
        }
    }

    //循环播放
    public void PlayLoop(string name)
    {
        AudioClip clip = null;
        foreach (AudioClip c in Clips)
        {
            if (c.name == name)
            {  //关联，通过名字对应
                clip = c;
                break;
            }
        }
        if (clip != null)
        {
            audioSourceMusic.clip = clip;
            audioSourceMusic.loop = true;
            audioSourceMusic.Play();
        }
    }

    #region CustomMethord

    #endregion CustomMethord
}
