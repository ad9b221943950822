using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Role levels keyed by f_RoleLevel.
/// </summary>
public class Config_t_level : ScriptableObject
{
    private Dictionary<uint, Item_t_level> m_configDic;
    public Item_t_level[] Array;

    public Dictionary<uint, Item_t_level> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_level>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_RoleLevel] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_RoleLevel. Returns null when it is missing.
    /// </summary>
    public Item_t_level GetConfig(uint id)
    {
        Item_t_level config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_level Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_level.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_level;
        });
    }
}
