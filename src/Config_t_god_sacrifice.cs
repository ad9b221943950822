using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Sacrifice stages keyed by f_StageID.
/// </summary>
public class Config_t_god_sacrifice : ScriptableObject
{
    private Dictionary<uint, Item_t_god_sacrifice> m_configDic;
    public Item_t_god_sacrifice[] Array;

    public Dictionary<uint, Item_t_god_sacrifice> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_god_sacrifice>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_StageID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_StageID. Returns null when it is missing.
    /// </summary>
    public Item_t_god_sacrifice GetConfig(uint id)
    {
        Item_t_god_sacrifice config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_god_sacrifice Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_god_sacrifice.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_god_sacrifice;
        });
    }
}
