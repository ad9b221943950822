using UnityEngine;
using Common;

/// <summary>
/// Rank schedule rows: weekday, time string, maximum display count as a string, and a weekday for
/// clearing data.
/// </summary>
[System.Serializable]
public class Item_t_ranktime
{
  /// <summary>
  /// 排行榜时间ID uint
  /// </summary>
  public uint f_RankTimeID;
  /// <summary>
  /// 排行榜名称 string
  /// </summary>
  public string f_RankName_old;
  /// <summary>
  /// 排行类型 uint
  /// </summary>
  public uint f_RanType;
  /// <summary>
  /// 每周几 uint
  /// </summary>
  public uint f_Week;
  /// <summary>
  /// 时间 string
  /// </summary>
  public string f_Time;
  /// <summary>
  /// 列表最大显示数量 string
  /// </summary>
  public string f_RankMax;
  /// <summary>
  /// 每周几清理数据 uint
  /// </summary>
  public uint f_DataClear;
  /// <summary>
  /// The rank name is translated on access.
  /// </summary>
  public string f_RankName {get{return Localization.Get(f_RankName_old);}}
}
