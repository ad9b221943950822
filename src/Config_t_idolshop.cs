using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Idol shop goods.
/// </summary>
public class Config_t_idolshop : ScriptableObject
{
    public Item_t_idolshop[] Array;

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_idolshop Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_idolshop.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_idolshop;
        });
    }
}
