using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Fish handbook keyed by f_FishID.
/// </summary>
public class Config_t_fishing_handbook : ScriptableObject
{
    private Dictionary<uint, Item_t_fishing_handbook> m_configDic;
    public Item_t_fishing_handbook[] Array;

    public Dictionary<uint, Item_t_fishing_handbook> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_fishing_handbook>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_FishID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_FishID. Returns null when it is missing.
    /// </summary>
    public Item_t_fishing_handbook GetConfig(uint id)
    {
        Item_t_fishing_handbook config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// Every row, in table order.
    /// </summary>
    public List<Item_t_fishing_handbook> AllFishingHandBook
    {
        get { return new List<Item_t_fishing_handbook>(Array); }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_fishing_handbook Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_fishing_handbook.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_fishing_handbook;
        });
    }
}
