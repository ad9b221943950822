using UnityEngine;
using Common;

/// <summary>
/// Per-stage pass rows: fields ending in M are for the monthly pass and those ending in WM for the
/// weekly pass.
/// </summary>
[System.Serializable]
public class Item_t_quest_monthly
{
  /// <summary>
  /// 活跃点数 uint
  /// </summary>
  public uint f_ActivityNum;
  /// <summary>
  /// 对应活动阶段 uint
  /// </summary>
  public uint f_ActivityStage;
  /// <summary>
  /// 月卡显示奖励物品 string
  /// </summary>
  public string f_RewardM;
  /// <summary>
  /// 月奢显示金币 string
  /// </summary>
  public string f_GoldRewardM;
  /// <summary>
  /// 月奢所获洗牌卡数量 string
  /// </summary>
  public string f_DoubleCardRewardM;
  /// <summary>
  /// 月卡购买后累计购买（金钻）|获得的月卡金币（银钻） uint
  /// </summary>
  public uint f_DisplayM;
  /// <summary>
  /// 月奢每日显示部件显示编号表 string
  /// </summary>
  public string f_DisplayPartM;
  /// <summary>
  /// 周卡显示奖励物品 string
  /// </summary>
  public string f_RewardWM;
  /// <summary>
  /// 周奢显示金币 string
  /// </summary>
  public string f_GoldRewardWM;
  /// <summary>
  /// 周奢所获洗牌卡数量 string
  /// </summary>
  public string f_DoubleCardRewardWM;
  /// <summary>
  /// 周卡购买后累计购买（金钻）|获得的周卡金币（银钻） uint
  /// </summary>
  public uint f_DisplayWM;
  /// <summary>
  /// 周奢每日显示部件显示编号表 string
  /// </summary>
  public string f_DisplayPartWM;
}

/// <summary>
/// Monthly quest table; Singleton is null until loading finishes, so UI must wait for it.
/// </summary>
public class Config_t_quest_monthly : ScriptableObject
{
    public Item_t_quest_monthly[] Array;

    public static Config_t_quest_monthly Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_quest_monthly.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_quest_monthly;
        });
    }
}
