using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务类
/// </summary>
public class Task
{
    /// <summary>
    /// 任务编号
    /// </summary>
    public string id;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string name;
    /// <summary>
    /// 详细描述
    /// </summary>
    public string info;
    /// <summary>
    /// 完成后奖励
    /// </summary>
    public List<Reward> rewardData;
    /// <summary>
    /// 任务类别
    /// </summary>
    public int taskType;
    /// <summary>
    /// 是否完成
    /// </summary>
    public bool isFinish;
    /// <summary>
    /// 进度
    /// </summary>
    public int aim;
    /// <summary>
    /// 已经领取奖励
    /// </summary>
    public bool isGet;

    /// <summary>
    /// Empty constructor so instances can be built field by field.
    /// </summary>
    public Task() { }
    

}
