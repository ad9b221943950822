using UnityEngine;
using Common;

/// <summary>
/// Notice tasks fix the player count, song, difficulty, mode and grade required, with gendered
/// rewards.
/// </summary>
[System.Serializable]
public class Item_t_notice
{
  /// <summary>
  /// 告示ID uint
  /// </summary>
  public uint f_NoticeId;
  /// <summary>
  /// 告示名称 string
  /// </summary>
  public string f_NoticeName_old;
  /// <summary>
  /// 告示内容 string
  /// </summary>
  public string f_NoticeText_old;
  /// <summary>
  /// 演奏的人数 uint
  /// </summary>
  public uint f_PeopleNum;
  /// <summary>
  /// 指定曲目 uint
  /// </summary>
  public uint f_MusicID;
  /// <summary>
  /// 指定难度 uint
  /// </summary>
  public uint f_Difficulty;
  /// <summary>
  /// 指定模式 uint
  /// </summary>
  public uint f_Pattern;
  /// <summary>
  /// 指定评分 uint
  /// </summary>
  public uint f_Grade;
  /// <summary>
  /// 告示难度 uint
  /// </summary>
  public uint f_NoticeLevel;
  /// <summary>
  /// 男玩家奖励 string
  /// </summary>
  public string f_MaleReward;
  /// <summary>
  /// 女玩家奖励 string
  /// </summary>
  public string f_FemaleReward;
  /// <summary>
  /// 随机规则 uint
  /// </summary>
  public uint f_RandomRule;
  /// <summary>
  /// Title and body are separate keys, each translated on read.
  /// </summary>
  public string f_NoticeName {get{return Localization.Get(f_NoticeName_old);}}
  public string f_NoticeText {get{return Localization.Get(f_NoticeText_old);}}
}
