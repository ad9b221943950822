using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Fishing baits keyed by f_BaitID.
/// </summary>
public class Config_t_fishing_bait : ScriptableObject
{
    private Dictionary<uint, Item_t_fishing_bait> m_configDic;
    public Item_t_fishing_bait[] Array;

    public Dictionary<uint, Item_t_fishing_bait> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_fishing_bait>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_BaitID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_fishing_bait Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_fishing_bait.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_fishing_bait;
        });
    }
}
