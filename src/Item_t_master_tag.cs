using UnityEngine;
using Common;

/// <summary>
/// Tag rows hold only an id and a localization key for the name.
/// </summary>
[System.Serializable]
public class Item_t_master_tag
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_TagId;
  /// <summary>
  /// 标签名 string
  /// </summary>
  public string f_TagName_old;
  public string f_TagName {get{return Localization.Get(f_TagName_old);}}
}
