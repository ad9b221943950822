using UnityEngine;
using Common;

/// <summary>
/// Graduation rows give a contribution value and gendered rewards; the description is a key for the
/// disciple's success prompt.
/// </summary>
[System.Serializable]
public class Item_t_master_graduation
{
  /// <summary>
  /// 门派出师ID uint
  /// </summary>
  public uint f_GraId;
  /// <summary>
  /// 奖励师德值 uint
  /// </summary>
  public uint f_ContributionVal;
  /// <summary>
  /// 男玩家奖励 string
  /// </summary>
  public string f_MaleReward;
  /// <summary>
  /// 女玩家奖励 string
  /// </summary>
  public string f_FemaleReward;
  /// <summary>
  /// 徒弟领取成功提示语 string
  /// </summary>
  public string f_Desc_old;
  /// <summary>
  /// Translated each time it is read, so it switches language immediately.
  /// </summary>
  public string f_Desc {get{return Localization.Get(f_Desc_old);}}
}

/// <summary>
/// Loading is asynchronous; Singleton is null until the bundle load completes.
/// </summary>
public class Config_t_master_graduation : ScriptableObject
{
    public Item_t_master_graduation[] Array;

    public static Config_t_master_graduation Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_graduation.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_master_graduation;
        });
    }
}
