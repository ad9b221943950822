using UnityEngine;
using Common;

/// <summary>
/// Encounter quests carry a jump target floor, a performance mode and gendered rewards.
/// </summary>
[System.Serializable]
public class Item_t_quest_encounter
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_ID;
  /// <summary>
  /// 任务名称 string
  /// </summary>
  public string f_Name_old;
  /// <summary>
  /// 任务描述 string
  /// </summary>
  public string f_Describe_old;
  /// <summary>
  /// 类型 uint
  /// </summary>
  public uint f_Type;
  /// <summary>
  /// 跳转楼层 uint
  /// </summary>
  public uint f_JumpPanel;
  /// <summary>
  /// 演奏模式 uint
  /// </summary>
  public uint f_Pattern;
  /// <summary>
  /// 男奖励 string
  /// </summary>
  public string f_MaleReward;
  /// <summary>
  /// 女奖励 string
  /// </summary>
  public string f_FemaleReward;
  /// <summary>
  /// Name and description are translated on every read.
  /// </summary>
  public string f_Name {get{return Localization.Get(f_Name_old);}}
  public string f_Describe {get{return Localization.Get(f_Describe_old);}}
}
