using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Head frames keyed by f_HeadframeID.
/// </summary>
public class Config_t_Headframe : ScriptableObject
{
    private Dictionary<uint, Item_t_Headframe> m_configDic;
    public Item_t_Headframe[] Array;

    public Dictionary<uint, Item_t_Headframe> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Headframe>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_HeadframeID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_HeadframeID. Returns null when it is missing.
    /// </summary>
    public Item_t_Headframe GetConfig(uint id)
    {
        Item_t_Headframe config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_Headframe Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_Headframe.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Headframe;
        });
    }
}
