/*
 * Maps a gifted item id to a string of purchasable item ids, and loads these rows from the bundle
 * into the static Singleton.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_purchase_channel
{
  /// <summary>
  /// 赠送物品ID uint
  /// </summary>
  public uint f_GiveItemID;
  /// <summary>
  /// 可购买物品ID string
  /// </summary>
  public string f_BuyItemID;
}

public class Config_t_purchase_channel : ScriptableObject
{
    public Item_t_purchase_channel[] Array;

    public static Config_t_purchase_channel Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_purchase_channel.u");
        // The lambda captures item so its AssetObj can be read once Load signals completion.
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_purchase_channel;
        });
    }
}
