using UnityEngine;
using Common;

/// <summary>
/// Mood rows: f_FirstOrder is the priority, and the bubble colour and icon are used as raw strings.
/// </summary>
[System.Serializable]
public class Item_t_mood
{
  /// <summary>
  /// 的物品ID uint
  /// </summary>
  public uint f_moodID;
  /// <summary>
  /// 情绪名称 string
  /// </summary>
  public string f_Name_old;
  /// <summary>
  /// 优先级 uint
  /// </summary>
  public uint f_FirstOrder;
  /// <summary>
  /// 泡泡颜色 string
  /// </summary>
  public string f_Moodcolor;
  /// <summary>
  /// 情绪图片名称 string
  /// </summary>
  public string f_IconName;
  /// <summary>
  /// Only the mood name is localized.
  /// </summary>
  public string f_Name {get{return Localization.Get(f_Name_old);}}
}
