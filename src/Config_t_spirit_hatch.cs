using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Hatch rewards keyed by f_HatchID.
/// </summary>
public class Config_t_spirit_hatch : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_hatch> m_configDic;
    public Item_t_spirit_hatch[] Array;

    public Dictionary<uint, Item_t_spirit_hatch> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_hatch>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_HatchID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_HatchID. Returns null when it is missing.
    /// </summary>
    public Item_t_spirit_hatch GetConfig(uint id)
    {
        Item_t_spirit_hatch config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_spirit_hatch Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_spirit_hatch.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_spirit_hatch;
        });
    }
}
