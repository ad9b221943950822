using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// The meet's quests (偶遇任务) keyed by f_ID.
/// </summary>
public class Config_t_quest_encounter : ScriptableObject
{
    private Dictionary<uint, Item_t_quest_encounter> m_configDic;
    public Item_t_quest_encounter[] Array;

    public Dictionary<uint, Item_t_quest_encounter> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_quest_encounter>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ID. Returns null when it is missing.
    /// </summary>
    public Item_t_quest_encounter GetConfig(uint id)
    {
        Item_t_quest_encounter config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_quest_encounter Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_quest_encounter.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_quest_encounter;
        });
    }
}
