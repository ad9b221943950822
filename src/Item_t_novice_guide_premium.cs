using UnityEngine;
using Common;

/// <summary>
/// Guide steps are keyed by system, module and step ids; the position, size and target UI are
/// stored as strings.
/// </summary>
[System.Serializable]
public class Item_t_novice_guide_premium
{
  /// <summary>
  /// 系统ID uint
  /// </summary>
  public uint f_SystemID;
  /// <summary>
  /// 模块ID uint
  /// </summary>
  public uint f_ModuleID;
  /// <summary>
  /// 步骤ID uint
  /// </summary>
  public uint f_StepID;
  /// <summary>
  /// 文本内容 string
  /// </summary>
  public string f_Content_old;
  /// <summary>
  /// 文本位置 string
  /// </summary>
  public string f_TextPos;
  /// <summary>
  /// 文本大小 string
  /// </summary>
  public string f_TextSize;
  /// <summary>
  /// 遮罩设置 uint
  /// </summary>
  public uint f_HightLight;
  /// <summary>
  /// 目标界面和UI string
  /// </summary>
  public string f_TargetUI;
  /// <summary>
  /// The step text is translated each time it is read.
  /// </summary>
  public string f_Content {get{return Localization.Get(f_Content_old);}}
}
