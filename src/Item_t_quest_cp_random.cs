using UnityEngine;
using Common;

/// <summary>
/// Task ids and the refresh quality and weight lists are strings; each quality in
/// f_QualityOfRefresh presumably pairs with a weight.
/// </summary>
[System.Serializable]
public class Item_t_quest_cp_random
{
  /// <summary>
  /// 任务品质 uint
  /// </summary>
  public uint f_Quality;
  public string f_TaskID;
  /// <summary>
  /// 消耗钻石 uint
  /// </summary>
  public uint f_GemOfHighestQuality;
  /// <summary>
  /// 刷新消耗活跃点 uint
  /// </summary>
  public uint f_PointOfRefresh;
  /// <summary>
  /// 刷新品质 string
  /// </summary>
  public string f_QualityOfRefresh;
  /// <summary>
  /// 对应品质权重 string
  /// </summary>
  public string f_WeightOfRefresh;
}
