using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Mystic shops keyed by f_ShopID.
/// </summary>
public class Config_t_shop_mystic : ScriptableObject
{
    private Dictionary<uint, Item_t_shop_mystic> m_configDic;
    public Item_t_shop_mystic[] Array;

    public Dictionary<uint, Item_t_shop_mystic> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_shop_mystic>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ShopID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ShopID. Returns null when it is missing.
    /// </summary>
    public Item_t_shop_mystic GetConfig(uint id)
    {
        Item_t_shop_mystic config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_shop_mystic Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_shop_mystic.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_shop_mystic;
        });
    }
}
