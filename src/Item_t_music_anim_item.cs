using UnityEngine;
using Common;

/// <summary>
/// Pairs an animation path with an optional prop path; the prop may be empty.
/// </summary>
[System.Serializable]
public class Item_t_music_anim_item
{
  /// <summary>
  /// 游戏动画的路径 string
  /// </summary>
  public string f_AnimName;
  /// <summary>
  /// 附着在角色上的道具路径，可以为空 string
  /// </summary>
  public string f_ItemName;
}
