using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Dress-up items keyed by f_ItemID.
/// </summary>
public class Config_t_Dressup : ScriptableObject
{
    private Dictionary<uint, Item_t_Dressup> m_configDic;
    public Item_t_Dressup[] Array;

    public Dictionary<uint, Item_t_Dressup> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Dressup>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ItemID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ItemID. Returns null when it is missing.
    /// </summary>
    public Item_t_Dressup GetConfig(uint id)
    {
        Item_t_Dressup config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_Dressup Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_Dressup.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Dressup;
        });
    }
}
