using UnityEngine;
using Common;

/// <summary>
/// Rebate and cheer settings: counts, a countdown, keyword interval and limit, and a reward with a
/// currency count.
/// </summary>
[System.Serializable]
public class Item_t_rebate_config
{
  /// <summary>
  /// 应援广告文本ID uint
  /// </summary>
  public uint f_DefendMag;
  /// <summary>
  /// 次数 uint
  /// </summary>
  public uint f_DefendNum;
  /// <summary>
  /// 倒计时 uint
  /// </summary>
  public uint f_DefendTime;
  /// <summary>
  /// 靠近闪烁广告文本 uint
  /// </summary>
  public uint f_MagNotice;
  /// <summary>
  /// 跳转充值ID uint
  /// </summary>
  public uint f_RechargeID;
  /// <summary>
  /// 关键词出现的间隔 uint
  /// </summary>
  public uint f_AdvertCD;
  /// <summary>
  /// 关键词的数量 uint
  /// </summary>
  public uint f_KeyLimit;
  /// <summary>
  /// 货币道具 uint
  /// </summary>
  public uint f_ItemID;
  /// <summary>
  /// 返利奖励 string
  /// </summary>
  public string f_Reward;
  /// <summary>
  /// 返利货币数量 uint
  /// </summary>
  public uint f_Count;
  /// <summary>
  /// 连击规则 string
  /// </summary>
  public string f_TypeLaw;
}

/// <summary>
/// Readable only after the bundle callback assigns Singleton.
/// </summary>
public class Config_t_rebate_config : ScriptableObject
{
    public Item_t_rebate_config[] Array;

    public static Config_t_rebate_config Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_rebate_config.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_rebate_config;
        });
    }
}
