using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Spirits keyed by f_SpiritID.
/// </summary>
public class Config_t_spirit : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit> m_configDic;
    public Item_t_spirit[] Array;

    public Dictionary<uint, Item_t_spirit> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_SpiritID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_SpiritID. Returns null when it is missing.
    /// </summary>
    public Item_t_spirit GetConfigById(uint id)
    {
        Item_t_spirit config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_spirit Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_spirit.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_spirit;
        });
    }
}
