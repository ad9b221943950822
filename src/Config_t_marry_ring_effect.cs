using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Ring effects keyed by f_EffectID.
/// </summary>
public class Config_t_marry_ring_effect : ScriptableObject
{
    private Dictionary<uint, Item_t_marry_ring_effect> m_configDic;
    public Item_t_marry_ring_effect[] Array;

    public Dictionary<uint, Item_t_marry_ring_effect> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_marry_ring_effect>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_EffectID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_EffectID. Returns null when it is missing.
    /// </summary>
    public Item_t_marry_ring_effect GetConfig(uint id)
    {
        Item_t_marry_ring_effect config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_marry_ring_effect Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_marry_ring_effect.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_marry_ring_effect;
        });
    }
}
