using UnityEngine;
using Common;

/// <summary>
/// Bond tiers pair a bond value with gendered rewards; the stored name is a localization key, not
/// display text.
/// </summary>
[System.Serializable]
public class Item_t_master_bond
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_BondId;
  /// <summary>
  /// 亲密度名称 string
  /// </summary>
  public string f_BondName_old;
  /// <summary>
  /// 亲密度值 uint
  /// </summary>
  public uint f_BondVal;
  /// <summary>
  /// 男奖励 string
  /// </summary>
  public string f_MaleReward;
  /// <summary>
  /// 女奖励 string
  /// </summary>
  public string f_FemaleReward;
  /// <summary>
  /// Looked up on every access, so the text follows the current language without caching.
  /// </summary>
  public string f_BondName {get{return Localization.Get(f_BondName_old);}}
}
