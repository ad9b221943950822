using UnityEngine;
using Common;

/// <summary>
/// Sound rows: an id, a resource name and a type code.
/// </summary>
[System.Serializable]
public class Item_t_soundlist
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_SoundID;
  /// <summary>
  /// 名称 string
  /// </summary>
  public string f_Sound;
  /// <summary>
  /// 声音类型 uint
  /// </summary>
  public uint f_SoundType;
}
