using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Activities keyed by f_ActivityID.
/// </summary>
public class Config_t_activity : ScriptableObject
{
    private Dictionary<uint, Item_t_activity> m_configDic;
    public Item_t_activity[] Array;

    public Dictionary<uint, Item_t_activity> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ActivityID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ActivityID. Returns null when it is missing.
    /// </summary>
    public Item_t_activity GetConfig(uint id)
    {
        Item_t_activity config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_activity Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_activity.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity;
        });
    }
}
