using UnityEngine;
using Common;

/// <summary>
/// Furniture interactions define start, idle and end actions for both the character and the
/// furniture.
/// </summary>
[System.Serializable]
public class Item_t_scene_interaction
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_Index;
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_SceneID;
  /// <summary>
  /// 家具名(中文) string
  /// </summary>
  public string f_FurnitureName;
  /// <summary>
  /// 家具ID uint
  /// </summary>
  public uint f_FurnitureIndex;
  /// <summary>
  /// 动作类型 byte
  /// </summary>
  public byte f_Type;
  /// <summary>
  /// 播放状态 uint
  /// </summary>
  public uint f_Animate;
  /// <summary>
  /// 开始阶段动作 string
  /// </summary>
  public string f_StartAction;
  /// <summary>
  /// 循环阶段动作 string
  /// </summary>
  public string f_IdleAction;
  /// <summary>
  /// 结束阶段动作 string
  /// </summary>
  public string f_EndAction;
  /// <summary>
  /// 播放的家具开始阶段动作 string
  /// </summary>
  public string f_FurnitureStartAction;
  /// <summary>
  /// 播放的家具循环阶段动作 string
  /// </summary>
  public string f_FurnitureIdleAction;
  /// <summary>
  /// 播放的家具结束阶段动作 string
  /// </summary>
  public string f_FurnitureEndAction;
}
