using UnityEngine;
using Common;

/// <summary>
/// Quest condition rows bind an entry to an event id; the name is a localization key.
/// </summary>
[System.Serializable]
public class Item_t_quest_condition
{
  /// <summary>
  /// 任务条目的ID uint
  /// </summary>
  public uint f_ItemId;
  /// <summary>
  /// 任务名称 string
  /// </summary>
  public string f_ItemName_old;
  /// <summary>
  /// 任务绑定的事件ID uint
  /// </summary>
  public uint f_Event;
  public string f_ItemName {get{return Localization.Get(f_ItemName_old);}}
}
