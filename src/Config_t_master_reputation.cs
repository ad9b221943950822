using UnityEngine;
using Common;

/// <summary>
/// Reputation tiers mirror the bond tiers: id, threshold value, gendered rewards and a localized
/// name.
/// </summary>
[System.Serializable]
public class Item_t_master_reputation
{
  /// <summary>
  /// ID uint
  /// </summary>
  public uint f_ReputationId;
  /// <summary>
  /// 声望名称 string
  /// </summary>
  public string f_ReputationName_old;
  /// <summary>
  /// 声望值 uint
  /// </summary>
  public uint f_ReputationVal;
  /// <summary>
  /// 男奖励 string
  /// </summary>
  public string f_MaleReward;
  /// <summary>
  /// 女奖励 string
  /// </summary>
  public string f_FemaleReward;
  /// <summary>
  /// Translated on access rather than at load time.
  /// </summary>
  public string f_ReputationName {get{return Localization.Get(f_ReputationName_old);}}
}

/// <summary>
/// Singleton stays null if loading fails or the asset has a different type.
/// </summary>
public class Config_t_master_reputation : ScriptableObject
{
    public Item_t_master_reputation[] Array;

    public static Config_t_master_reputation Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_reputation.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_master_reputation;
        });
    }
}
