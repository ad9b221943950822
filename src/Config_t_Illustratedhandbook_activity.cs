using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Handbook activities keyed by f_ID.
/// </summary>
public class Config_t_Illustratedhandbook_activity : ScriptableObject
{
    private Dictionary<uint, Item_t_Illustratedhandbook_activity> m_configDic;
    public Item_t_Illustratedhandbook_activity[] Array;

    public Dictionary<uint, Item_t_Illustratedhandbook_activity> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Illustratedhandbook_activity>();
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
    public Item_t_Illustratedhandbook_activity GetConfig(uint id)
    {
        Item_t_Illustratedhandbook_activity config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// Every activity, in table order.
    /// </summary>
    public List<Item_t_Illustratedhandbook_activity> IllActivityList
    {
        get { return new List<Item_t_Illustratedhandbook_activity>(Array); }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_Illustratedhandbook_activity Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_Illustratedhandbook_activity.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Illustratedhandbook_activity;
        });
    }
}
