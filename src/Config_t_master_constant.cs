using UnityEngine;
using Common;

/// <summary>
/// Single-row constants for the mentorship system; the two cooling times are in hours, and the
/// automatic dismiss time is noted as one to five days.
/// </summary>
[System.Serializable]
public class Item_t_master_constant
{
  /// <summary>
  /// 索引 uint
  /// </summary>
  public uint f_Index;
  /// <summary>
  /// 师门创建消耗 uint
  /// </summary>
  public uint f_MasterCreateCost;
  /// <summary>
  /// 最大弟子数量 uint
  /// </summary>
  public uint f_MaxDiscipleNum;
  /// <summary>
  /// 师门解锁花费 uint
  /// </summary>
  public uint f_MasterUnlockCost;
  /// <summary>
  /// 信件发送花费 uint
  /// </summary>
  public uint f_MasterMailCost;
  /// <summary>
  /// 加入师门冷却小时数 uint
  /// </summary>
  public uint f_JoinCoolingTime;
  /// <summary>
  /// 退出师门冷却小时数 uint
  /// </summary>
  public uint f_LeaveCoolingTime;
  /// <summary>
  /// 师傅经验赠送数量 uint
  /// </summary>
  public uint f_MasterGiveExp;
  /// <summary>
  /// 师傅经验赠送时间点 uint
  /// </summary>
  public uint f_MasterGiveTime;
  /// <summary>
  /// 师德消耗 uint
  /// </summary>
  public uint f_MasteCost;
  /// <summary>
  /// 更改师门名称 uint
  /// </summary>
  public uint f_ChangeMasterName;
  /// <summary>
  /// 师门开放等级 uint
  /// </summary>
  public uint f_MasterMinLev;
  /// <summary>
  /// 师师门留言奖励 uint
  /// </summary>
  public uint f_CarryGiftBonus;
  /// <summary>
  /// 出师祝福奖励 string
  /// </summary>
  public string f_GraduateBonusForMaster;
  /// <summary>
  /// 师门邀请数量 uint
  /// </summary>
  public uint f_MasterMaxInviteNum;
  /// <summary>
  /// 入门留言经验数量 uint
  /// </summary>
  public uint f_MaxReceivedNum;
  /// <summary>
  /// 出师经验奖励 uint
  /// </summary>
  public uint f_Exp;
  /// <summary>
  /// 师门自动解散时间5（1~5天） uint
  /// </summary>
  public uint f_AutoDismissTimeLimit;
  /// <summary>
  /// 师门解散所需人数 uint
  /// </summary>
  public uint f_ActiveDismissMaxMember;
  /// <summary>
  /// 弟子上贡数量 uint
  /// </summary>
  public uint f_BondMax;
}

/// <summary>
/// Readers usually take one row of Array; with an empty array or before loading finishes, no
/// constants are available.
/// </summary>
public class Config_t_master_constant : ScriptableObject
{
    public Item_t_master_constant[] Array;

    public static Config_t_master_constant Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_constant.u");
        item.Load(() =>
        {
            // The as-cast yields null rather than throwing if the bundle holds a different asset
            // type.
            Singleton = item.AssetObj as Config_t_master_constant;
        });
    }
}
