using UnityEngine;

/// <summary>
/// A task reward is a type and a count, plus a prop when the reward is a prop.
/// </summary>
public class Reward
{
    /// <summary>
    /// 奖励类型
    /// </summary>
    public int rewardType;
    /// <summary>
    /// 奖励道具名称，没有则为NULL
    /// </summary>
    public Prop prop = new Prop();
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int count;
}
