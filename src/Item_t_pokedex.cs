using UnityEngine;
using Common;

/// <summary>
/// Collection entries keep separate male and female names, equipment lists and rewards.
/// </summary>
[System.Serializable]
public class Item_t_pokedex
{
  /// <summary>
  /// 成就ID uint
  /// </summary>
  public uint f_PokedexID;
  /// <summary>
  /// 男玩家名称 string
  /// </summary>
  public string f_MalePokedexName_old;
  /// <summary>
  /// 女玩家名称 string
  /// </summary>
  public string f_FemalePokedexName_old;
  /// <summary>
  /// 类型 uint
  /// </summary>
  public uint f_PokedexType;
  /// <summary>
  /// 排序 uint
  /// </summary>
  public uint f_Order;
  /// <summary>
  /// 男玩家装带列表 string
  /// </summary>
  public string f_MaleEquipList;
  /// <summary>
  /// 女玩家装带列表 string
  /// </summary>
  public string f_FemaleEquipList;
  /// <summary>
  /// 动作 string
  /// </summary>
  public string f_action;
  /// <summary>
  /// 男玩家奖励 string
  /// </summary>
  public string f_RewardMale;
  /// <summary>
  /// 女玩家奖励 string
  /// </summary>
  public string f_RewardFemale;
  /// <summary>
  /// Each gendered name is its own key, translated when read.
  /// </summary>
  public string f_MalePokedexName {get{return Localization.Get(f_MalePokedexName_old);}}
  public string f_FemalePokedexName {get{return Localization.Get(f_FemalePokedexName_old);}}
}
