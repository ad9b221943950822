using UnityEngine;
using Common;

/// <summary>
/// Maps a role type to a score bonus granted by a performance assist.
/// </summary>
[System.Serializable]
public class Item_t_perform_assist
{
  /// <summary>
  /// 角色类型 byte
  /// </summary>
  public byte f_RoleType;
  /// <summary>
  /// 演奏助力获得加成值 uint
  /// </summary>
  public uint f_ScoreAddition;
}
