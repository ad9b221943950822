using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Items that quests ask for, keyed by f_ItemId.
/// </summary>
public class Config_t_quest_condition : ScriptableObject
{
    private Dictionary<uint, Item_t_quest_condition> m_configDic;
    public Item_t_quest_condition[] Array;

    public Dictionary<uint, Item_t_quest_condition> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_quest_condition>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ItemId] = Array[i];
                }
            }
            return m_configDic;
        }
    }


    public bool ContainsKey(uint itemID)
    {
        return configDic.ContainsKey(itemID);
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_quest_condition Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_quest_condition.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_quest_condition;
        });
    }
}
