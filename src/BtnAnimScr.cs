/*
 * Drives a button whose press animation bursts a bubble image. BtnDown fires the "BtnAnimation"
 * trigger and plays a sound when Sound.Instance.PlayVideo is set. When that state has played
 * through while HubbleBubbleIm is visible, Update creates three small bubbles under the button,
 * hides the big one, and destroys the copies after three seconds. Whenever
 * BallControl._instance.isWork is true, the big bubble is shown again. Start also forces a 540x950
 * windowed resolution.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAnimScr : MonoBehaviour
{
    private Animator anim;
    public GameObject HubbleBubbleIm;
    public GameObject SmallHubbleBubbleIm;

    void Update()
    {
        if (HubbleBubbleIm != null)
        {
            if (HubbleBubbleIm.activeSelf == true)
            {
                AnimatorStateInfo stateinfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

                // A normalizedTime of 1 or more means the BtnAnimation state on layer 0 has played
                // through at least once.
                if (stateinfo.normalizedTime >= 1.0f && stateinfo.IsName("BtnAnimation"))
                {
                    GameObject go = Instantiate(SmallHubbleBubbleIm, transform.position, Quaternion.identity);
                    // Each copy is parented to the button. Zero offsets put its edges on its
                    // anchors.
                    go.transform.parent = transform;
                    go.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    go.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                    // The three copies fly right (0.3, 0.8), left (-0.4, 1.0) and straight up (0,
                    // 1.0), all at one fifth of x and y scale.
                    go.GetComponent<Rigidbody2D>().velocity = new Vector2(0.3f, 0.8f);
                    go.GetComponent<RectTransform>().localScale = new Vector3(0.2f, 0.2f, 0.4f);


                    GameObject go2 = Instantiate(SmallHubbleBubbleIm, transform.position, Quaternion.identity);
                    go2.transform.parent = transform;
                    go2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    go2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                    go2.GetComponent<Rigidbody2D>().velocity = new Vector2(-0.4f, 1.0f);
                    go2.GetComponent<RectTransform>().localScale = new Vector3(0.2f, 0.2f, 0.4f);

                    GameObject go3 = Instantiate(SmallHubbleBubbleIm, transform.position, Quaternion.identity);
                    go3.transform.parent = transform;
                    go3.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    go3.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                    go3.GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, 1.0f);
                    go3.GetComponent<RectTransform>().localScale = new Vector3(0.2f, 0.2f, 0.4f);

                    // Hiding the bubble makes the check above fail on later frames, so the burst
                    // happens once per showing.
                    HubbleBubbleIm.SetActive(false);

                    Destroy(go.gameObject, 3.0f);
                    Destroy(go2, 3.0f);
                    Destroy(go3, 3.0f);
                }
            }

            // This runs after the burst check, so while isWork is true the bubble is shown again
            // in the same frame.
            if (BallControl._instance.isWork == true)
            {
                HubbleBubbleIm.SetActive(true);
            }
        }
    }

    void Start()
    {
        // Runs each time this component starts, not once per application.
        Screen.SetResolution(540, 950, false);

        anim = GetComponent<Animator>();
    }

    public void BtnDown()
    {
        GetComponent<Animator>().SetTrigger("BtnAnimation");
        if (Sound.Instance.PlayVideo)
        {
            Sound.Instance.Play("泡泡破裂");
        }
    }
}
