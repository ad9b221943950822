using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Pray options keyed by the god ID that the generator calls f_PrayID.
/// </summary>
public class Config_t_god_pray : ScriptableObject
{
    private Dictionary<uint, Item_t_god_pray> m_configDic;
    public Item_t_god_pray[] Array;

    public Dictionary<uint, Item_t_god_pray> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_god_pray>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_PrayID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_PrayID. Returns null when it is missing.
    /// </summary>
    public Item_t_god_pray GetConfig(uint id)
    {
        Item_t_god_pray config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_god_pray Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_god_pray.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_god_pray;
        });
    }
}
