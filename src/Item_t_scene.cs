using UnityEngine;
using Common;

/// <summary>
/// Scene rows; the coordinates are a raw string and the name is a localization key.
/// </summary>
[System.Serializable]
public class Item_t_scene
{
  /// <summary>
  /// 场景ID uint
  /// </summary>
  public uint f_SceneID;
  /// <summary>
  /// 名称 uint
  /// </summary>
  public uint f_SceneType;
  /// <summary>
  /// 名称 string
  /// </summary>
  public string f_SceneName_old;
  /// <summary>
  /// 图标 string
  /// </summary>
  public string f_Resources;
  /// <summary>
  /// 图标 string
  /// </summary>
  public string f_Icon;
  /// <summary>
  /// 分层 ushort
  /// </summary>
  public ushort f_CameraEffects;
  /// <summary>
  /// 坐标 string
  /// </summary>
  public string f_Coordinates;
  /// <summary>
  /// Translated on every read.
  /// </summary>
  public string f_SceneName {get{return Localization.Get(f_SceneName_old);}}
}
