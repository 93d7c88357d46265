/*
 * Builds the level-select screen and the player's money display. IniPersonMess and IniLevels are
 * coroutines started from outside; the loading screen in this document starts them at two stages.
 * IniPersonMess reads the gold and silver counts into text fields. IniLevels merges the global
 * level list with the player's saved levels, lays out one page object per twelve levels and one
 * button per level, and records each button in ListLevels for the page scroller to animate.
 * DataBind adds each level's stars into StarNums_num, which Update copies into the star counter
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsControl : MonoBehaviour
{
    private static LevelsControl instance;

    public static LevelsControl Instance { get { return instance; } }

    /// <summary>
    /// Filled by IniLevels in level order; ScrollPage reads it to fire the page-turn animation on
    /// every level button.
    /// </summary>
    public List<GameObject> ListLevels = new List<GameObject>();

    //Levels
    private List<Level> m_levels;
    /// <summary>
    /// The player's saved levels, indexed in step with m_levels; where an entry is null the global
    /// level is used as it stands.
    /// </summary>
    private List<Level> p_levels;
    public GameObject PageItemParent;
    public GameObject go_PageItemPrefab;
    public GameObject go_LevelPrefab;
    public GameObject StarNumsText;//星数目

    //钱数目
    private int StarNums_num;
    public GameObject MoneyJinBiNums;
    private int JinBiNums;
    public GameObject MoneyYinBiNums;
    private int YinBiNums;
    /// <summary>
    /// Running total that isCanBuy adds to a price before comparing the sum with the silver count.
    /// </summary>
    public int PropsPrices;


    public Texture2D Unlocked;
    public Texture2D Locked;

    private void Awake()
    {
        // The first instance to wake is kept; a later instance does not replace it.
        if (instance == null)
            instance = this;
    }

    public IEnumerator IniPersonMess()
    {
        // WaitForSeconds(0) suspends the coroutine, so the rest runs on a later frame rather than
        // at the moment it is started.
        yield return new WaitForSeconds(0);

        Debug.Log(System.DateTime.Now);

        //钱显示的初始化   
        JinBiNums = PersonSystem.LoadMoney(Tags.JINBI);
        MoneyJinBiNums.GetComponent<Text>().text = JinBiNums + string.Empty;

        YinBiNums = PersonSystem.LoadMoney(Tags.YINBI);
        MoneyYinBiNums.GetComponent<Text>().text = YinBiNums + string.Empty;
    }

    public IEnumerator IniLevels()
    {
        yield return new WaitForSeconds(0);

        m_levels = GlobalSystem.LoadGlobalLevels();
        p_levels = PersonSystem.LoadLevels();

        // Reset here so the star total counts only the levels bound in this pass.
        StarNums_num = 0;
        // Twelve levels per page, rounded up: 25 levels give 25 / 12 = 2.08, so 3 pages.
        int pageCount = Mathf.CeilToInt(m_levels.Count / 12f);

        Debug.Log("PageCount = " + pageCount);

        Debug.Log(System.DateTime.Now);
        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
        {
            //Page实例化与定位
            GameObject curPageObj = GameObject.Instantiate(go_PageItemPrefab);
            curPageObj.transform.SetParent(PageItemParent.transform);
            curPageObj.transform.localScale = Vector3.one;
            curPageObj.transform.localPosition = Vector3.zero;

            //每个Page内的关卡 12个一页        
            for (int levelI = pageIndex * 12; levelI < pageIndex * 12 + 12 && levelI < m_levels.Count; levelI++)
            {
                //赋值线性表
                Level tempLevel = m_levels[levelI];
                // Where a saved entry exists it is used instead, with the global needProps and
                // giftProps copied onto it, so unlock state and stars come from the save.
                if (p_levels[levelI] != null)
                {
                    tempLevel = getLevels(m_levels[levelI], p_levels[levelI]);
                }

                //Level实例化与定位
                GameObject go = GameObject.Instantiate(go_LevelPrefab);

                //Data
                DataBind(go, tempLevel);

                //排列 一行5个
                go.transform.SetParent(curPageObj.transform.Find("Panel").transform);
                // Column is index % 12 % 5 and row is index % 12 / 5, five per row. Level 7 is
                // column 2, row 1, so x = 2 * 1.1w - 2.2w = 0 and y = -1.1h + 0.15 of the screen
                // height, where w and h are the page rect's size, offset by the page position.
                go.transform.localPosition = curPageObj.transform.position + new Vector3(levelI % 12 % 5 * curPageObj.gameObject.GetComponent<RectTransform>().rect.width * 1.1f - curPageObj.gameObject.GetComponent<RectTransform>().rect.width * 2.2f, levelI % 12 / 5 * curPageObj.gameObject.GetComponent<RectTransform>().rect.height * -1.1f + Screen.height * 0.15f, 0);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                go.GetComponent<LevelEvent>().level = tempLevel;
                go.name = "Level";
                ListLevels.Add(go);//添加到列表中
            }
        }
        Debug.Log(System.DateTime.Now);
    }

    private void Update()
    {
        StarNumsText.GetComponent<Text>().text = StarNums_num + string.Empty;
    }

    /// <summary>
    /// Changes and returns the saved level object, so that object now also carries the global prop
    /// lists.
    /// </summary>
    private Level getLevels(Level global, Level person)
    {

        person.needProps = global.needProps;
        person.giftProps = global.giftProps;      
        return person;
    }

    private void DataBind(GameObject go, Level level)
    {   
        Texture2D curTexture2D;
        //解锁状态的显示关数
        if (level.UnLock)
        {
            curTexture2D = Unlocked;
                       
            go.transform.Find("LevelName").GetComponent<Text>().text = level.Name;            
        }
        else//未解锁
        {
            curTexture2D = Locked;     
                      
            go.transform.Find("LevelName").GetComponent<Text>().text = string.Empty;
        }

        // A new sprite is made for each button from the whole texture, with its pivot at the
        // centre.
        Sprite sprite = Sprite.Create(curTexture2D, new Rect(0, 0, curTexture2D.width, curTexture2D.height), new Vector2(0.5f, 0.5f));
        go.transform.Find("LevelImage").GetComponent<Image>().sprite = sprite;

        //通关状态
        StarNums_num += level.StarNum;
        // The stars are already added to the total for any value. With 1 or 2 stars, the children
        // of ShowStars from that index on are hidden, so the first StarNum stay visible. With 0,
        // both ShowStars and DisShowStars are hidden. A value of 3, or any other value, changes
        // nothing.
        switch (level.StarNum)
        {
            case 0:
                go.transform.Find("ShowStars").gameObject.SetActive(false);//关闭星
                go.transform.Find("DisShowStars").gameObject.SetActive(false);//关闭失败视图
                break;
            case 1:
                for (int i = 1; i < go.transform.Find("ShowStars").childCount; i++)
                {
                    go.transform.Find("ShowStars").GetChild(i).gameObject.SetActive(false);
                }
                break;
            case 2:
                for (int i = 2; i < go.transform.Find("ShowStars").childCount; i++)
                {
                    go.transform.Find("ShowStars").GetChild(i).gameObject.SetActive(false);
                }
                break;
            case 3:
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// True only when PropsPrices plus this price stays strictly below the silver count: with 100
    /// silver, PropsPrices 60 and a price of 40, the sum is 100 and the result is false.
    /// </summary>
    public bool isCanBuy(float PropPrice)
    {
        if (PropsPrices + PropPrice < YinBiNums)
        {
            return true;
        }
        return false;
    }
}
