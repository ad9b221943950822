using UnityEngine;
using Common;

/// <summary>
/// Pass settings; the begin and end dates are unparsed strings, and the chance field is noted as
/// delimited by ^ signs.
/// </summary>
[System.Serializable]
public class Item_t_quest_monthly_config
{
  /// <summary>
  /// 购买等级所需的活跃点数 uint
  /// </summary>
  public uint f_ActivityNum;
  /// <summary>
  /// 活动开始时间 string
  /// </summary>
  public string f_BeginDate;
  /// <summary>
  /// 活动结束时间 string
  /// </summary>
  public string f_EndDate;
  /// <summary>
  /// 月（周）卡购买id uint
  /// </summary>
  public uint f_GoldRechargeID;
  /// <summary>
  /// 月奢卡充值折扣商品 uint
  /// </summary>
  public uint f_GoldDiscountItemID;
  /// <summary>
  /// 周卡充值折扣id uint
  /// </summary>
  public uint f_GoldRechargeID_D;
  /// <summary>
  /// 直接显示的物品奖励 string
  /// </summary>
  public string f_GoldReward;
  /// <summary>
  /// 月卡展示配置 string
  /// </summary>
  public string f_GoldDisplayM;
  /// <summary>
  /// 月奢双倍卡显示 string
  /// </summary>
  public string f_DoubleDisplayM;
  /// <summary>
  /// 月奢卡特殊形象显示 string
  /// </summary>
  public string f_ManDisplay;
  /// <summary>
  /// 月奢已累计购买额 string
  /// </summary>
  public string f_GoldDisplay;
  /// <summary>
  /// 周奢双倍卡显示 string
  /// </summary>
  public string f_DoubleDisplayWM;
  /// <summary>
  /// 周奢卡特殊形象显示 string
  /// </summary>
  public string f_WomanDisplayWM;
  /// <summary>
  /// 周月卡购买后视野大小 uint
  /// </summary>
  public uint f_Camera_FieldOfView;
  /// <summary>
  /// 周月卡购买后镜头偏移 uint
  /// </summary>
  public uint f_Camera_PositionY;
  /// <summary>
  /// 月沙中活跃值购买需消耗货币量 uint
  /// </summary>
  public uint f_ActivityPrice;
  /// <summary>
  /// 月沙中活跃值购买上限 uint
  /// </summary>
  public uint f_Activitylimit;
  /// <summary>
  /// 活动完成可获得活跃值 uint
  /// </summary>
  public uint f_RandomActive;
  /// <summary>
  /// 活动完成可能获得奖励 string
  /// </summary>
  public string f_RandomReward;
  /// <summary>
  /// ^与^之间 string
  /// </summary>
  public string f_RandomChance;
  /// <summary>
  /// 活动完成获得活跃值概率描述 string
  /// </summary>
  public string f_RandomTip_old;
  /// <summary>
  /// Only the random tip text is localized.
  /// </summary>
  public string f_RandomTip {get{return Localization.Get(f_RandomTip_old);}}
}

/// <summary>
/// Loaded asynchronously; failed loads or a wrong asset type leave Singleton null.
/// </summary>
public class Config_t_quest_monthly_config : ScriptableObject
{
    public Item_t_quest_monthly_config[] Array;

    public static Config_t_quest_monthly_config Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_quest_monthly_config.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_quest_monthly_config;
        });
    }
}
