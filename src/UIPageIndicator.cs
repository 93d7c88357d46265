/*
 * Writes the scroll page's position into a text as one-based page over total, so index 2 of 5
 * shows "3/5".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡选择的页码指示：ScrollPage 建好页面时和每次翻页时显示当前页/总页数
/// </summary>
public class UIPageIndicator : MonoBehaviour {

    public ScrollPage scrollPage;
    public Text txt_Page;

    void Awake()
    {
        scrollPage.OnPageChanged = ShowPage;
    }

    void ShowPage(int pageCount, int currentPage)
    {
        txt_Page.text = (currentPage + 1) + "/" + pageCount;
    }
}
