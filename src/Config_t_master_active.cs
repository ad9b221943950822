/*
 * Holds the master-activity table: each row pairs an activity value with male and female reward
 * strings, and the whole table loads into Singleton.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_master_active
{
  /// <summary>
  /// 活跃度 uint
  /// </summary>
  public uint f_ActiveValue;
  /// <summary>
  /// 男玩家奖励 string
  /// </summary>
  public string f_RewardMale;
  /// <summary>
  /// 女玩家奖励 string
  /// </summary>
  public string f_RewardFemale;
}

public class Config_t_master_active : ScriptableObject
{
    public Item_t_master_active[] Array;

    public static Config_t_master_active Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_active.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the loaded object is not this type, and it is
            // also null until the first load's callback runs.
            Singleton = item.AssetObj as Config_t_master_active;
        });
    }
}
