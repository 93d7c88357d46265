/*
 * Spawns a set of balls on randomly chosen, distinct anchor transforms and then pulls each active
 * one toward the object tagged "Center" every frame. Start reads the ball count and step value
 * from Tags and sizes the two working arrays once. IniAroundLaunchBalls first has
 * GetTempAroundLaunchBallPos pick the anchors, then creates one ball per chosen anchor. Reset
 * restores the step value and empties the chosen anchors, but it leaves the spawned balls in
 * go_TempAroundLaunchBalls. The static instance is set by the first Awake only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AroundLaunchBalls : MonoBehaviour
{
    private static AroundLaunchBalls instance;

    public int steps_Add_AroundLaunchBalls;
    private int nums_Add_AroundLaunchBalls;

    public Transform[] Pos_AroundLaunchBalls;
    private Transform[] Pos_TempAroundLaunchBalls;

    private GameObject[] go_TempAroundLaunchBalls;
    public GameObject LaunchPrefab;

    private bool move;

    public float speed = 2;

    public static AroundLaunchBalls Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        steps_Add_AroundLaunchBalls = Tags.STEPS_ADD_AROUNDLAUNCHBALLS;
        nums_Add_AroundLaunchBalls = Tags.NUMS_ADD_AROUNDLAUNCHBALLS;

        Pos_TempAroundLaunchBalls = new Transform[nums_Add_AroundLaunchBalls];

        go_TempAroundLaunchBalls = new GameObject[nums_Add_AroundLaunchBalls];
    }


    void Update()
    {
        //每颗小球赋予初始速度

        for (int i = 0; i < go_TempAroundLaunchBalls.Length; i++)
        {
            // Null slots are skipped, so this loop does nothing until IniAroundLaunchBalls has
            // filled the array.
            if (go_TempAroundLaunchBalls[i] != null && go_TempAroundLaunchBalls[i].GetComponent<Ball>().isActive == true)
            {
                // Each frame a ball moves speed * deltaTime along the unit direction to Center.
                // For example, speed 2 at 60 fps moves it about 0.033 units per frame.
                go_TempAroundLaunchBalls[i].transform.Translate((GameObject.FindGameObjectWithTag("Center").transform.position - go_TempAroundLaunchBalls[i].transform.position).normalized * speed * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        steps_Add_AroundLaunchBalls = Tags.STEPS_ADD_AROUNDLAUNCHBALLS;

        Pos_TempAroundLaunchBalls = new Transform[nums_Add_AroundLaunchBalls];
    }
    /// <summary>
    /// 游戏开始时生成
    /// </summary>
    public void IniAroundLaunchBalls()
    {
        GetTempAroundLaunchBallPos();

        for (int i = 0; i < nums_Add_AroundLaunchBalls; i++)
        {
            // This depends on GetTempAroundLaunchBallPos having filled every one of the nums
            // slots.
            GameObject go = Instantiate(LaunchPrefab, Pos_TempAroundLaunchBalls[i].transform.position, Quaternion.identity);

            go.GetComponent<Ball>().isActive = true;
            go.GetComponent<Ball>().setFruit();

            go.tag = "AroundBall";
            go.layer = LayerMask.NameToLayer("AroundBalls");   
            // With its CircleCollider2D off, the ball takes no part in 2D collision contacts while
            // it drifts.
            go.transform.GetComponent<CircleCollider2D>().enabled = false;
            go_TempAroundLaunchBalls[i] = go;
        }
    }
    /// <summary>
    /// 获取临时环绕球的位置
    /// </summary>
    public void GetTempAroundLaunchBallPos()
    {
        List<int> List_Num = new List<int>();

        System.Random random = new System.Random();

        // Indices are drawn until nums distinct ones are collected. This only ends if nums is at
        // most Pos_AroundLaunchBalls.Length.
        while (true)
        {
            if (List_Num.Count == nums_Add_AroundLaunchBalls) break;

            // The upper bound is exclusive, so every index is a valid anchor.
            int index = random.Next(0, Pos_AroundLaunchBalls.Length);

            if (!List_Num.Contains(index))
            {
                List_Num.Add(index);
            }
        }

        int[] _tempResult = List_Num.ToArray();

        for (int i = 0; i < nums_Add_AroundLaunchBalls; i++)
        {
            // The draw order is kept. With 5 anchors and 3 balls, the draws 4, 4, 1, 3 give
            // anchors [4, 1, 3].
            Pos_TempAroundLaunchBalls[i] = Pos_AroundLaunchBalls[_tempResult[i]];
        }
    }
}
