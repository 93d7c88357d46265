using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds and shows the remaining count for one goal. It starts at zero.
/// </summary>
public class Goal : MonoBehaviour {

    /// <summary>
    /// 关卡目标类，显示某类别菜单还剩余多少数量
    /// </summary>

    public int goal;//剩余数量

    public Text goaltext;//显示数量

    // Use this for initialization
    void Start() {
        goal = 0;
        goaltext.text = goal.ToString("f0");
    }

    // Update is called once per frame
    void Update() {

    }
}
