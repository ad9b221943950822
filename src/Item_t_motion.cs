using UnityEngine;
using Common;

/// <summary>
/// The motion name is a localization key; the type and currency fields are small ushort codes.
/// </summary>
[System.Serializable]
public class Item_t_motion
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_id;
  /// <summary>
  /// 资源名称 string
  /// </summary>
  public string f_motion_name_old;
  /// <summary>
  /// 指定模组 ushort
  /// </summary>
  public ushort f_motion_type;
  /// <summary>
  /// 物品类型 ushort
  /// </summary>
  public ushort f_Currency;
  public string f_motion_name {get{return Localization.Get(f_motion_name_old);}}
}
