using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Magic array rewards keyed by f_MagicID.
/// </summary>
public class Config_t_spirit_magic : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_magic> m_configDic;
    public Item_t_spirit_magic[] Array;

    public Dictionary<uint, Item_t_spirit_magic> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_magic>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_MagicID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_MagicID. Returns null when it is missing.
    /// </summary>
    public Item_t_spirit_magic GetConfig(uint id)
    {
        Item_t_spirit_magic config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_spirit_magic Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_spirit_magic.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_spirit_magic;
        });
    }
}
