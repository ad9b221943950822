using UnityEngine;
using Common;

/// <summary>
/// Album track rows with first-clear and repeat rewards as separate strings.
/// </summary>
[System.Serializable]
public class Item_t_perform_music
{
  /// <summary>
  /// 专辑ID uint
  /// </summary>
  public uint f_AlbumID;
  /// <summary>
  /// 角色类型 ushort
  /// </summary>
  public ushort f_MusicIndex;
  /// <summary>
  /// 对应曲目 uint
  /// </summary>
  public uint f_MusicID;
  /// <summary>
  /// 显示玩家形象 byte
  /// </summary>
  public byte f_MusicMode;
  /// <summary>
  /// 完成曲目获得星级 byte
  /// </summary>
  public byte f_MusicStar;
  /// <summary>
  /// 完成一次曲目首次奖励 string
  /// </summary>
  public string f_FirstAward;
  /// <summary>
  /// 完成曲目奖励 string
  /// </summary>
  public string f_Award;
  /// <summary>
  /// 曲目难度文本 string
  /// </summary>
  public string f_DifficultText_old;
  /// <summary>
  /// 显示曲目难度星级 byte
  /// </summary>
  public byte f_DifficultStar;
  /// <summary>
  /// Only the difficulty text is localized; the star count is a plain byte.
  /// </summary>
  public string f_DifficultText {get{return Localization.Get(f_DifficultText_old);}}
}
