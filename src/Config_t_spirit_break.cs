using UnityEngine;
using Common;

/// <summary>
/// Spirit breakthrough rows: the spirit consumed, the starting level and star, the material and
/// coin costs, and the next tier's costs and unlock level.
/// </summary>
[System.Serializable]
public class Item_t_spirit_break
{
  /// <summary>
  /// 编号ID uint
  /// </summary>
  public uint f_ID;
  /// <summary>
  /// 男玩家账户名称 string
  /// </summary>
  public string f_BreakRole_old;
  /// <summary>
  /// 角色类型 ushort
  /// </summary>
  public ushort f_RoleType;
  /// <summary>
  /// 消耗精灵ID uint
  /// </summary>
  public uint f_SpiritID;
  /// <summary>
  /// 初始精灵等级 uint
  /// </summary>
  public uint f_Level;
  /// <summary>
  /// 初始精灵星级 uint
  /// </summary>
  public uint f_SpiritStar;
  /// <summary>
  /// 消耗材料 string
  /// </summary>
  public string f_MaterialItem;
  /// <summary>
  /// 消耗乐币 uint
  /// </summary>
  public uint f_CoinPrice;
  /// <summary>
  /// 消耗乐币数量 uint
  /// </summary>
  public uint f_CoinPriceNum;
  /// <summary>
  /// 当前玩家称谓 string
  /// </summary>
  public string f_MasterTitle_old;
  /// <summary>
  /// 突破称谓ID uint
  /// </summary>
  public uint f_TitleID;
  /// <summary>
  /// 完成后解锁等级 uint
  /// </summary>
  public uint f_FinishLevelLock;
  /// <summary>
  /// 进阶飞升后拥有的材料 string
  /// </summary>
  public string f_NextMaterialItem;
  /// <summary>
  /// 飞升后乐币消耗 uint
  /// </summary>
  public uint f_NextCoinPrice;
  /// <summary>
  /// 下次进阶消耗金额 uint
  /// </summary>
  public uint f_NextCoinPriceNum;
  /// <summary>
  /// 解锁下级称谓的等级 uint
  /// </summary>
  public uint f_NextLevelLock;
  /// <summary>
  /// 进阶后精灵等级叠加 string
  /// </summary>
  public string f_LevelText_old;
  /// <summary>
  /// 进阶后精灵技能叠加 string
  /// </summary>
  public string f_SkillText_old;
  /// <summary>
  /// 突破界面展示内容 string
  /// </summary>
  public string f_LookText;
  /// <summary>
  /// Four text fields are keys, each translated when read; f_LookText is used as stored.
  /// </summary>
  public string f_BreakRole {get{return Localization.Get(f_BreakRole_old);}}
  public string f_MasterTitle {get{return Localization.Get(f_MasterTitle_old);}}
  public string f_LevelText {get{return Localization.Get(f_LevelText_old);}}
  public string f_SkillText {get{return Localization.Get(f_SkillText_old);}}
}

/// <summary>
/// Breakthrough table; readers must wait for the load callback before reading Array.
/// </summary>
public class Config_t_spirit_break : ScriptableObject
{
    public Item_t_spirit_break[] Array;

    public static Config_t_spirit_break Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_spirit_break.u");
        item.Load(() =>
        {
            // Assigned on the load callback; until then, or if the cast fails, Singleton is null.
            Singleton = item.AssetObj as Config_t_spirit_break;
        });
    }
}
