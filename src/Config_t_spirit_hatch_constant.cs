using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Hatch pools keyed by f_HatchPoolID.
/// </summary>
public class Config_t_spirit_hatch_constant : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_hatch_constant> m_configDic;
    public Item_t_spirit_hatch_constant[] Array;

    public Dictionary<uint, Item_t_spirit_hatch_constant> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_hatch_constant>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_HatchPoolID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_HatchPoolID. Returns null when it is missing.
    /// </summary>
    public Item_t_spirit_hatch_constant GetConfig(uint id)
    {
        Item_t_spirit_hatch_constant config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_spirit_hatch_constant Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_spirit_hatch_constant.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_spirit_hatch_constant;
        });
    }
}
