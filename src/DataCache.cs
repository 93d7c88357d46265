/*
 * Keeps a single DataCache alive across scenes. Awake keeps the first instance as Instance and
 * destroys later copies. Start records whether the player has logged in before and marks the first
 * login. ShowText passes a message to the Android activity.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataCache : MonoBehaviour {

    private static DataCache _Instance;//单例

    public bool LoginBefore;//是否是第二次登录

    public bool DontDestroyOnLoad = true;//场景切换的时候保证不被销毁。

    public bool firstLoading = true;//第一次进入游戏主页

    public string Command;//用于LevelsControl读取(测试阶段）

    public int GameNums;//记录进入游戏的次数，控制TaskScene的入口弹出

    public List<Prop> PropsWhenInLevel;//在关卡中单独记录道具变化

    public static DataCache Instance
    {
        get
        {
            return _Instance;
        }
    }

    void Awake()
    {
        if (_Instance != null)
        {
            // Destroys the whole duplicate GameObject, so only the first cache to wake stays
            // reachable through Instance.
            Destroy(gameObject);
        }
        else
        {
            _Instance = this;
            if (DontDestroyOnLoad) DontDestroyOnLoad(this);
            
        }
    }
    public void Reset()
    {
        // Starts an empty list, dropping any prop changes recorded during the previous level.
        PropsWhenInLevel = new List<Prop>();
    }
    void Start ()
    {
        //判断有没有登陆记录
        LoginBefore = PersonSystem.ifLoginBefore();
        //第一次登录
        if (!LoginBefore)
        {
            PersonSystem.SetLoginState();
        }
    }
    public void ShowText(string s, bool _long)
    {
        // Reaches the current Android activity through the Java bridge and calls its ShowText
        // method with the text and the length flag; that activity must define such a method.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowText", s, _long);//传递字符串，带两个参数
    }
}
