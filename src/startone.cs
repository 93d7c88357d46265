/*
 * Drives the main menu screen: Start wires every button to scene loads, panel switches and the
 * Sound singleton's flags, and Update polls each frame to show badges and overlays. Popup images
 * (soundoneim, stateim and the object tagged CensorshipImage) close through an animator trigger
 * "Up". Once the "ImUpMove" state has played through, the per-frame checks hide or destroy them
 * along with their flapIm or flapim backdrop. Taps that hit no 2D collider while a popup is open
 * fire that trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class startone : MonoBehaviour
{
    public Button startbtn;
    public Button RobPointBtn;
    public Button LevelBtn;
    public Button EmailBtn;
    public Button TaskBtn;
    public Image flapIm;
    public Image flapim;
    public GameObject go_Img_TaskNums;
    public Text Txt_TaskNums;
    public GameObject go_Img_Remind;
    public Button Btn_AddJinbi;
    public int num;
    public Button soundone;
    public Image soundoneim;
    public Button soundBtn;
    public Button NotSoundBtn;
    public Button vedioBtn;
    public Button NotVedioBtn;
    public Button confirmBtn;
    public Button quitBtn;
    public GameObject isSound;
    public GameObject isNotSound;
    public GameObject isVedio;
    public GameObject isNotVedio;
    public Toggle tog_SoundOff;
    public Button state;
    public Image stateim;
    float StartFadingTimep;
    bool fading;
    float timer = 1f;

    void Start()
    {
        startbtn.onClick.AddListener(() =>
        {
            // Both game-mode buttons record the mode in Tags.CHOOSED_LEVEL and in PlayerPrefs
            // "Levelnum", call Physicalpower.Instance.SetPower, then load the matching scene.
            Tags.CHOOSED_LEVEL = Tags.LEVEL_GAME_ENDLESS;
            PlayerPrefs.SetInt("Levelnum", Tags.LEVEL_GAME_ENDLESS);
            Physicalpower.Instance.SetPower();
            SceneManager.LoadScene("Game_Endless");
        });

        LevelBtn.onClick.AddListener(() =>
        {
            // Find works by hierarchy path, so renaming or moving these objects breaks the panel
            // switch.
            GameObject.Find("Canvas/Main/Center").SetActive(false);
            GameObject.Find("Canvas/Main/Levels").SetActive(true);
            GameObject.Find("Canvas/Main/Levels").GetComponent<LevelsControl>().enabled = true;
        });

        RobPointBtn.onClick.AddListener(() =>
        {
            Tags.CHOOSED_LEVEL = Tags.LEVEL_GAME_ROBPOINT;
            PlayerPrefs.SetInt("Levelnum", Tags.LEVEL_GAME_ROBPOINT);
            Physicalpower.Instance.SetPower();
            SceneManager.LoadScene("Game_RobPoint");
        });

        Btn_AddJinbi.onClick.AddListener(() =>
        {
            UIStore.Instance.go_Menu.SetActive(true);
            UIStore.Instance.ShowProp();
        });

        EmailBtn.onClick.AddListener(() =>
        {
            UIEmail.Instance.Show(Test.Instance.GetEmaildata());
        });

        TaskBtn.onClick.AddListener(() =>
        {
            UITask.Instance.Show(Test.Instance.GetTaskData());
        });

        num = 5;

        soundone.onClick.AddListener(() =>
        {
            soundoneim.gameObject.SetActive(true);
        });

        // soundBtn and NotSoundBtn flip between the isSound and isNotSound icons and set PlayMusic
        // to match; the vedio pair does the same for PlayVideo.
        soundBtn.onClick.AddListener(() =>
        {
            isSound.SetActive(false);
            isNotSound.SetActive(true);
            Sound.Instance.PlayMusic = false;
        });

        NotSoundBtn.onClick.AddListener(() =>
        {
            isNotSound.SetActive(false);
            isSound.SetActive(true);
            Sound.Instance.PlayMusic = true;
        });

        vedioBtn.onClick.AddListener(() =>
        {
            isVedio.SetActive(false);
            isNotVedio.SetActive(true);
            Sound.Instance.PlayVideo = false;
        });

        NotVedioBtn.onClick.AddListener(() =>
        {
            isNotVedio.SetActive(false);
            isVedio.SetActive(true);
            Sound.Instance.PlayVideo = true;
        });

        // Turning the toggle on or off sets both flags and both icon pairs at once, overriding the
        // individual buttons.
        tog_SoundOff.onValueChanged.AddListener((bool isOn) =>
        {
            Debug.Log(isOn);
            if (isOn)
            {
                isNotSound.SetActive(false);
                isSound.SetActive(true);
                Sound.Instance.PlayVideo = true;

                isNotVedio.SetActive(false);
                isVedio.SetActive(true);
                Sound.Instance.PlayMusic = true;



            }
            else
            {
                isNotSound.SetActive(true);
                isSound.SetActive(false);
                Sound.Instance.PlayVideo = false;

                isNotVedio.SetActive(true);
                isVedio.SetActive(false);
                Sound.Instance.PlayMusic = false;
            }
        });

        // Confirm and quit only start the closing animation; VedioImUp, called from Update, hides
        // soundoneim once that animation ends.
        confirmBtn.onClick.AddListener(() =>
        {
            soundoneim.GetComponent<Animator>().SetTrigger("Up");
        });

        quitBtn.onClick.AddListener(() =>
        {
            soundoneim.GetComponent<Animator>().SetTrigger("Up");
        });

        state.onClick.AddListener(() =>
        {
            stateim.gameObject.SetActive(true);
        });
    }

    public void StateImUp()
    {
        // normalizedTime reaches 1 when one pass of the state is done, so the panel is hidden only
        // after "ImUpMove" has finished playing, not when the trigger fires.
        AnimatorStateInfo asi = stateim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (asi.normalizedTime >= 1f && asi.IsName("ImUpMove"))
        {
            stateim.gameObject.SetActive(false);
            flapIm.gameObject.SetActive(false);
        }
    }

    void VedioImUp()
    {
        AnimatorStateInfo asi = soundoneim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (asi.normalizedTime >= 1f && asi.IsName("ImUpMove"))
        {
            soundoneim.gameObject.SetActive(false);
            flapIm.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Looked up by tag again; Update calls this only after finding a CensorshipImage object in the
    /// same frame.
    /// </summary>
    public void DestoryCheckpoint()
    {
        GameObject ci = GameObject.FindGameObjectWithTag("CensorshipImage");
        Destroy(ci.gameObject);
        flapim.gameObject.SetActive(false);
    }

    void Update()
    {


        VedioImUp();
        StateImUp();

        // The reward badge shows the count of unclaimed task rewards, so a count of 2 gives the
        // text "2"; at 0, both badge objects are hidden.
        if (Test.Instance != null)
        {
            if(Test.Instance.TaskRewardNotGet>0)
            {
                go_Img_Remind.SetActive(true);
                go_Img_TaskNums.SetActive(true);
                Txt_TaskNums.text = Test.Instance.TaskRewardNotGet + "";
            }
            else
            {
                go_Img_Remind.SetActive(false);
                go_Img_TaskNums.SetActive(false);
            }
        }


        GameObject ci = GameObject.FindGameObjectWithTag("CensorshipImage");
        // The censorship image counts as open only while no AddPower-tagged object exists;
        // otherwise flapim is hidden.
        if (ci != null && GameObject.FindGameObjectWithTag("AddPower") == null)
        {
            flapim.gameObject.SetActive(true);
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                //Check if the you have touched on any object that has a "Collider2D" component attached (see below).
                Vector2 touchPosWorld2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A zero-length ray tests the single point under the pointer, so the trigger fires
                // only for a press on empty space, not on a collider-bearing element.
                RaycastHit2D hitInformation = Physics2D.Raycast(touchPosWorld2D, Vector2.zero);
                if (hitInformation.collider == null)
                {

                    ci.GetComponent<Animator>().SetTrigger("Up");
                }

            }
        }
        else
        {
            flapim.gameObject.SetActive(false);
        }
        // stateim turns flapIm on each frame while active; StateImUp turns both off after the
        // closing animation.
        if (stateim.IsActive())
        {
            flapIm.gameObject.SetActive(true);
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                //Check if the you have touched on any object that has a "Collider2D" component attached (see below).
                Vector2 touchPosWorld2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hitInformation = Physics2D.Raycast(touchPosWorld2D, Vector2.zero);
                if (hitInformation.collider == null)
                {

                    stateim.GetComponent<Animator>().SetTrigger("Up");
                }

            }
        }

        // soundoneim also turns flapIm on but has no tap-outside close; only confirmBtn or quitBtn
        // start its animation.
        if (soundoneim.IsActive())
        {
            flapIm.gameObject.SetActive(true);
        }

        // Escape, which Unity also reports for the Android back key, opens UIMainStopWindow.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIMainStopWindow.Instance.Show();
        }

        // Uses ci from earlier in this frame; once its "ImUpMove" pass ends, the image is
        // destroyed and flapim hidden.
        if (ci != null)
        {
            AnimatorStateInfo asi = ci.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (asi.normalizedTime >= 1f && asi.IsName("ImUpMove"))
            {
                DestoryCheckpoint();
            }
        }
    }
}
