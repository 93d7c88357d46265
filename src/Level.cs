/*
 * Describes one level: its ID, name, unlock flag, score, star count, the props it needs and its
 * gift prop values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level {
    //关卡ID
    public string ID;
    //关卡名字
    public string Name;
    //是否解锁该关卡
    public bool UnLock;
    public int Score;
    public int StarNum;
    //需要道具
    public List<Prop.PropTypes> needProps = new List<Prop.PropTypes>();
    //奖励道具
    public List<int> giftProps = new List<int>();
}
