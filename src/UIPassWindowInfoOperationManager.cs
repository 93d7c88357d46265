/*
 * Fills the pass popup and plays its star sequence. SetData shows the score, works out the silver
 * reward from the score's share of the three-star threshold and credits it through PersonSystem.
 * It also sets IsShow, after which Update reveals each star in turn as the previous star's "Star"
 * animation ends, shows black stars for those not earned and turns on the glints. The buttons go
 * to the menu, open the next-level popup, or replay this level.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class UIPassWindowInfoOperationManager : MonoBehaviour {

    public UIPassWindowInfoDataManager dataManager;
    private Level data;

    public GameObject[] Goes_GetStars;
    public Text txt_YinBiNums;
    public Text txt_LevelScore;
    /// <summary>
    /// Stays true after SetData, so Update keeps checking the animators every frame.
    /// </summary>
    private bool IsShow;
    public GameObject BalckStarTwo;
    public GameObject BlackStarThree;
    public GameObject GlintStarLeft;
    public GameObject GlintStarCentre;
    public GameObject GlintStarRight;

    public void SetData()
    {
        data = dataManager.GetData();
        IsShow = true;
        txt_LevelScore.text = data.Score + "";
        int YinBiNums = Tags.LEVEL_REWARD_BASE_YINBI_NUMS;
        // A zero threshold would divide by zero, so in that case the base amount is paid as is.
        if(GameManager.Instance.Score_to_ThreeStar != 0)
        {
            // A score of 150 against a three-star threshold of 300 pays half the base amount. The
            // int cast truncates, and a score above the threshold pays more than the base.
            float scorePercent = (float)data.Score / (float)GameManager.Instance.Score_to_ThreeStar;
            Debug.Log(scorePercent + "");
            YinBiNums = (int)(Tags.LEVEL_REWARD_BASE_YINBI_NUMS * scorePercent);
        }
        txt_YinBiNums.text = YinBiNums + "";
        Debug.Log(data.Score + " " + YinBiNums + " " + GameManager.Instance.Score_to_ThreeStar);
        // Each SetData call credits the reward again.
        PersonSystem.SetMoney(Tags.YINBI, YinBiNums);
    }

    /// <summary>
    /// 返回至主菜单
    /// </summary>
    public void Btn_OnClickToMain()
    {
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// 至下一个关卡
    /// </summary>
    public void Btn_OnClickToNextLevel()
    {
        // The next-level popup turns this level into the following one itself.
        UINextLevelWindowInfo.Instance.Show(data);
    }

    /// <summary>
    /// 重玩这一关
    /// </summary>
    public void Btn_OnClick_PlayAgain()
    {
        DataCache.Instance.Command = Tags.CommandType.SHOWCHOOSELEVEL + "@" + data.Name;
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// 当获得星级画面
    /// </summary>
    public void Update()
    {
        if (IsShow)
        {
            for(int i = 0;i < 3; i++)
            {
                if(data.StarNum > 0)
                {
                    // Star 0 shows for any star count. Stars 1 and 2 show only after the previous
                    // star's "Star" state has played through, that is, when normalizedTime is at
                    // least 1.
                    Goes_GetStars[0].SetActive(true);

                    AnimatorStateInfo getStar0 = Goes_GetStars[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    AnimatorStateInfo getStar1 = Goes_GetStars[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    AnimatorStateInfo getStar2 = Goes_GetStars[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

                    if (getStar0.normalizedTime >= 1 && data.StarNum > 1 && getStar0.IsName("Star"))
                    {
                        Goes_GetStars[1].SetActive(true);
                    }

                    // Unearned stars are covered by their black versions: one star covers the
                    // second and third, two stars cover the third.
                    if(data.StarNum <= 1)
                    {
                        BalckStarTwo.SetActive(true);
                        BlackStarThree.SetActive(true);
                    }

                    if(data.StarNum < 3)
                    {
                        BlackStarThree.SetActive(true);
                    }

                    if (getStar1.normalizedTime >= 1 && data.StarNum > 2 && getStar1.IsName("Star"))
                    {
                        Goes_GetStars[2].SetActive(true);
                    }

                    if(getStar0.normalizedTime >= 1 && data.StarNum <= 1 && getStar0.IsName("Star"))
                    {
                        GlintStarLeft.SetActive(true);
                    }
                    
                    if(getStar1.normalizedTime >= 1 && data.StarNum <= 2 && getStar1.IsName("Star"))
                    {
                        GlintStarLeft.SetActive(true);
                        GlintStarCentre.SetActive(true);
                    }

                    if(getStar2.normalizedTime >= 1 && getStar2.IsName("Star"))
                    {
                        GlintStarLeft.SetActive(true);
                        GlintStarRight.SetActive(true);
                        GlintStarCentre.SetActive(true);
                    }
                }
            }
        }
    }
}
