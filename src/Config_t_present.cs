using UnityEngine;
using Common;

/// <summary>
/// Gift rows give popularity, wealth, charm and bond increases, an effect range and an effect
/// resource.
/// </summary>
[System.Serializable]
public class Item_t_present
{
  /// <summary>
  /// 礼物ID uint
  /// </summary>
  public uint f_PresentId;
  /// <summary>
  /// 名称 string
  /// </summary>
  public string f_Name_old;
  /// <summary>
  /// 对应物品表 uint
  /// </summary>
  public uint f_ItemID;
  /// <summary>
  /// 图标 string
  /// </summary>
  public string f_Icon;
  /// <summary>
  /// 开启类型 ushort
  /// </summary>
  public ushort f_Type;
  /// <summary>
  /// 人气值 uint
  /// </summary>
  public uint f_PopularityValue;
  /// <summary>
  /// 财富值 uint
  /// </summary>
  public uint f_WealthValue;
  /// <summary>
  /// 魅力值 uint
  /// </summary>
  public uint f_LoveValue;
  /// <summary>
  /// 作用范围 ushort
  /// </summary>
  public ushort f_EffectRange;
  /// <summary>
  /// 作用效果资源 string
  /// </summary>
  public string f_EffectsResources;
  /// <summary>
  /// 亲密度增加值 uint
  /// </summary>
  public uint f_BondVal;
  /// <summary>
  /// The gift name is translated on access; the icon and resource strings are not.
  /// </summary>
  public string f_Name {get{return Localization.Get(f_Name_old);}}
}

/// <summary>
/// Gift table; Singleton stays null until the asynchronous load completes or if the cast fails.
/// </summary>
public class Config_t_present : ScriptableObject
{
    public Item_t_present[] Array;

    public static Config_t_present Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_present.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_present;
        });
    }
}
