using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Quests keyed by f_TaskId.
/// </summary>
public class Config_t_quest : ScriptableObject
{
    private Dictionary<uint, Item_t_quest> m_configDic;
    public Item_t_quest[] Array;

    public Dictionary<uint, Item_t_quest> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_quest>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_TaskId] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_TaskId. Returns null when it is missing.
    /// </summary>
    public Item_t_quest GetConfig(uint id)
    {
        Item_t_quest config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_quest Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_quest.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_quest;
        });
    }
}
