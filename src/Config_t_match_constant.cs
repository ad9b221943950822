using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Match constants keyed by f_Index.
/// </summary>
public class Config_t_match_constant : ScriptableObject
{
    private Dictionary<uint, Item_t_match_constant> m_configDic;
    public Item_t_match_constant[] Array;

    public Dictionary<uint, Item_t_match_constant> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_match_constant>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_Index] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_Index. Returns null when it is missing.
    /// </summary>
    public Item_t_match_constant GetConfig(uint id)
    {
        Item_t_match_constant config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_match_constant Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_match_constant.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_match_constant;
        });
    }
}
