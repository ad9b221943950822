using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Drops of the spirit catch games keyed by f_CatchDropID.
/// </summary>
public class Config_t_spirit_catch_drop : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_catch_drop> m_configDic;
    public Item_t_spirit_catch_drop[] Array;

    public Dictionary<uint, Item_t_spirit_catch_drop> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_catch_drop>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_CatchDropID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_CatchDropID. Returns null when it is missing.
    /// </summary>
    public Item_t_spirit_catch_drop GetConfig(uint id)
    {
        Item_t_spirit_catch_drop config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_spirit_catch_drop Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_spirit_catch_drop.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_spirit_catch_drop;
        });
    }
}
