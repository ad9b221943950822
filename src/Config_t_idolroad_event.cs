using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Idol road events keyed by f_EventID.
/// </summary>
public class Config_t_idolroad_event : ScriptableObject
{
    private Dictionary<uint, Item_t_idolroad_event> m_configDic;
    public Item_t_idolroad_event[] Array;

    public Dictionary<uint, Item_t_idolroad_event> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_idolroad_event>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_EventID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_EventID. Returns null when it is missing.
    /// </summary>
    public Item_t_idolroad_event GetItemById(uint id)
    {
        Item_t_idolroad_event config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_idolroad_event Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_idolroad_event.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_idolroad_event;
        });
    }
}
