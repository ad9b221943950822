using UnityEngine;
using Common;

/// <summary>
/// One row per role level; f_RoleExp is the experience needed to reach the next level, so the last
/// row's value may go unused.
/// </summary>
[System.Serializable]
public class Item_t_master_level
{
  /// <summary>
  /// 角色等级 uint
  /// </summary>
  public uint f_RoleLevel;
  /// <summary>
  /// 升至下级需要经验 uint
  /// </summary>
  public uint f_RoleExp;
  /// <summary>
  /// 攻击力 uint
  /// </summary>
  public uint f_Attack;
  /// <summary>
  /// 生命值 uint
  /// </summary>
  public uint f_HitPoint;
  /// <summary>
  /// 麻痹值 uint
  /// </summary>
  public uint f_MagicPoint;
  /// <summary>
  /// 攻击速度 uint
  /// </summary>
  public uint f_AtkSpeed;
  /// <summary>
  /// 暴击 uint
  /// </summary>
  public uint f_Crit;
  /// <summary>
  /// 暴击伤害 uint
  /// </summary>
  public uint f_CritDamage;
  /// <summary>
  /// 限制后宫精英等级 ushort
  /// </summary>
  public ushort f_LevelLimit;
  /// <summary>
  /// 称号前 string
  /// </summary>
  public string f_TitleFront_old;
  /// <summary>
  /// 称号后 string
  /// </summary>
  public string f_TitleAfter_old;
  /// <summary>
  /// Title prefix and suffix are stored as keys and translated separately on every read.
  /// </summary>
  public string f_TitleFront {get{return Localization.Get(f_TitleFront_old);}}
  public string f_TitleAfter {get{return Localization.Get(f_TitleAfter_old);}}
}

/// <summary>
/// The level table is available only after its bundle callback has run.
/// </summary>
public class Config_t_master_level : ScriptableObject
{
    public Item_t_master_level[] Array;

    public static Config_t_master_level Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_level.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_master_level;
        });
    }
}
