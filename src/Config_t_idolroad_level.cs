using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Idol road levels (cities) keyed by f_LevelID.
/// </summary>
public class Config_t_idolroad_level : ScriptableObject
{
    private Dictionary<uint, Item_t_idolroad_level> m_configDic;
    public Item_t_idolroad_level[] Array;

    public Dictionary<uint, Item_t_idolroad_level> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_idolroad_level>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_LevelID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_LevelID. Returns null when it is missing.
    /// </summary>
    public Item_t_idolroad_level GetItemById(uint id)
    {
        Item_t_idolroad_level config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_idolroad_level Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_idolroad_level.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_idolroad_level;
        });
    }
}
