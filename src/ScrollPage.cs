/*
 * Snaps a horizontal ScrollRect to whole pages. UpdatePages keeps one normalized stop per active
 * child of the content. Update eases the scroll position toward the chosen stop while no drag is
 * in progress. OnEndDrag turns the page by one, based on the horizontal difference between the
 * press and release mouse positions. It reports the page through OnPageChanged and plays a Left or
 * Right trigger on every level button from LevelsControl.ListLevels. UpdatePages calls OnEndDrag
 * every frame as well, so index and targethorizontal are applied again continuously.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ScrollPage : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    private static ScrollPage instance;
    public static ScrollPage Instance { get { return instance; } }
    private ScrollRect rect;
    private float targethorizontal = 0;
    private bool isDrag = false;
    /// <summary>
    /// Called with the page count and the current index each time the pages are rebuilt or a drag
    /// ends.
    /// </summary>
    public Action<int, int> OnPageChanged = null;
    private List<float> pages = new List<float>();
    private int currentPageIndex = -1;
    public float smooting = 10;
    private float startime;
    /// <summary>
    /// Update does nothing until this many seconds after Start.
    /// </summary>
    private float delay = 0.1f;

    private List<GameObject> listLevels;
    private bool directorToLeft = false;
    private bool directorToRight = false;
    /// <summary>
    /// Index of the target page; it starts at 0, the left end.
    /// </summary>
    private int index;

    /// <summary>
    /// Lets the page-turn animation play; this class clears it after one play and never sets it
    /// back.
    /// </summary>
    public bool CanPlayAni = true;

    //我的拖屏
    private Vector2 mousedownPositon = Vector2.zero;
    private Vector2 mousedragPosition = Vector2.zero;

    private void Awake()
    {
        if (instance == null)
            instance = this;

    }

    void Start()
    {
        rect = this.transform.GetComponent<ScrollRect>();
        startime = Time.time;
    }

    void Update()
    {
        if (Time.time < startime + delay)
        {
            return;
        }

        UpdatePages();

        if (!isDrag && pages.Count > 0)
        {
            // Moves by the fraction deltaTime * smooting of the remaining distance each frame; at
            // 60 fps with smooting 10 that is about 17%.
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);

        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log(Input.mousePosition);
        mousedownPositon = Input.mousePosition;
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        float hor = rect.horizontalNormalizedPosition;

        #region 我的拖拽逻辑
        mousedragPosition = Input.mousePosition;
        // Releasing left of the press point moves toward the right-hand page, so the index goes
        // up. A release at the same x sets neither flag, and the method ends with nothing changed.
        if (mousedragPosition.x - mousedownPositon.x < 0)
        {
            directorToRight = true;
        }
        else if (mousedragPosition.x - mousedownPositon.x > 0)
        {
            directorToLeft = true;
        }
        #endregion
        listLevels = LevelsControl.Instance.ListLevels;
        //目标pages位置
        if (directorToLeft)
        {
            // The index is clamped at 0; the callback and the target are still refreshed when
            // already on the first page.
            if (index - 1 >= 0)
            {
                index--;
            }
            currentPageIndex = index;
            OnPageChanged.Invoke(pages.Count, currentPageIndex);
            directorToLeft = false;
            targethorizontal = pages[index];
            if (CanPlayAni)
            {
                CanPlayAni = false;
                PlayAnimator(Tags.AniDir.LEFT);
            }

            return;
        }

        if (directorToRight)
        {
            // Clamped at the last page index.
            if (index + 1 < pages.Count)
            {
                index++;
            }

            currentPageIndex = index;
            OnPageChanged.Invoke(pages.Count, currentPageIndex);
            directorToRight = false;
            targethorizontal = pages[index];
            if (CanPlayAni)
            {
                CanPlayAni = false;
                PlayAnimator(Tags.AniDir.RIGHT);
            }

            return;
        }
    }

    private void PlayAnimator(Tags.AniDir _direction)
    {
        switch (_direction)
        {
            case Tags.AniDir.LEFT:
                for (int i = 0; i < listLevels.Count; i++)
                {
                    listLevels[i].GetComponent<Animator>().SetTrigger("Left");
                }
                break;
            case Tags.AniDir.RIGHT:
                for (int i = 0; i < listLevels.Count; i++)
                {
                    listLevels[i].GetComponent<Animator>().SetTrigger("Right");
                }
                break;
            default:
                break;
        }
    }

    private bool isPlayingAnim()//判断列表各关卡当前动画状态
    {
        if (listLevels[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LevelLeftFlash")
            || listLevels[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LevelRightFlash"))
            return true;
        return false;        
    }

    private void UpdatePages()
    {
        // Only active children count as pages.
        int childCount = rect.content.childCount;
        //已经解锁关卡的页数
        int showChildCount = 0;
        for (int i = 0; i < childCount; i++)
        {
            if (rect.content.GetChild(i).gameObject.activeSelf)
            {
                showChildCount++;
            }
        }
        childCount = showChildCount;

        // The stops are rebuilt only when the number of active children changes; with none, the
        // previous stops are kept.
        if (pages.Count == childCount)
        {
            return;
        }
        if (childCount != 0)
        {
            pages.Clear();

            for (int i = 0; i < childCount; i++)
            {
                float hor = 0f;
                // Stops are spread evenly from 0 to 1: three pages give 0, 0.5 and 1, and a single
                // page stays at 0.
                if (childCount != 1)
                {
                    hor = (float)i / (float)(childCount - 1);
                }
                pages.Add(hor);
                Debug.Log(i + " page:" + hor);
            }
            currentPageIndex = index;
            OnPageChanged.Invoke(pages.Count, currentPageIndex);
        }


        // Runs the release logic without a drag: the press is taken at the current mouse position,
        // so no page is turned.
        mousedownPositon = Input.mousePosition;
        OnEndDrag(null);
    }
    
}
