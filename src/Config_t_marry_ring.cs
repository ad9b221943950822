using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Wedding rings keyed by f_RingID.
/// </summary>
public class Config_t_marry_ring : ScriptableObject
{
    private Dictionary<uint, Item_t_marry_ring> m_configDic;
    public Item_t_marry_ring[] Array;

    public Dictionary<uint, Item_t_marry_ring> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_marry_ring>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_RingID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_RingID. Returns null when it is missing.
    /// </summary>
    public Item_t_marry_ring GetConfig(uint id)
    {
        Item_t_marry_ring config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_marry_ring Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_marry_ring.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_marry_ring;
        });
    }
}
