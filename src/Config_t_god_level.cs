using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// God levels keyed by f_GodLevel.
/// </summary>
public class Config_t_god_level : ScriptableObject
{
    private Dictionary<uint, Item_t_god_level> m_configDic;
    public Item_t_god_level[] Array;

    public Dictionary<uint, Item_t_god_level> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_god_level>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_GodLevel] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_GodLevel. Returns null when it is missing.
    /// </summary>
    public Item_t_god_level GetConfig(uint id)
    {
        Item_t_god_level config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_god_level Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_god_level.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_god_level;
        });
    }
}
