using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Gift packs keyed by the item ID of the pack.
/// </summary>
public class Config_t_gift : ScriptableObject
{
    private Dictionary<uint, Item_t_gift> m_configDic;
    public Item_t_gift[] Array;

    public Dictionary<uint, Item_t_gift> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_gift>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ItemID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ItemID. Returns null when it is missing.
    /// </summary>
    public Item_t_gift GetConfig(uint id)
    {
        Item_t_gift config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_gift Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_gift.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_gift;
        });
    }
}
