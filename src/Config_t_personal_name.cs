/*
 * Describes name-table rows of three unsigned ids and loads them as one ScriptableObject asset
 * into Singleton.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_personal_name
{
  public uint f_ItemID;
  /// <summary>
  /// 搭配方式 uint
  /// </summary>
  public uint f_FirstOrder;
  /// <summary>
  /// 名字 uint
  /// </summary>
  public uint f_NameID;
}

public class Config_t_personal_name : ScriptableObject
{
    public Item_t_personal_name[] Array;

    public static Config_t_personal_name Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        // Each call builds a fresh NormalAssetItem, so calling Init twice starts two loads and
        // Singleton ends as whichever callback runs last.
        NormalAssetItem item = new NormalAssetItem("data/t_personal_name.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_personal_name;
        });
    }
}
