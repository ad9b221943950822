using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Footprint (track) items keyed by f_ItemID; rows of one suit share a group.
/// </summary>
public class Config_t_footprint : ScriptableObject
{
    private Dictionary<uint, Item_t_footprint> m_configDic;
    public Item_t_footprint[] Array;

    public Dictionary<uint, Item_t_footprint> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_footprint>();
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
    public Item_t_footprint GetConfig(uint id)
    {
        Item_t_footprint config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// True when the item is a footprint that belongs to a suit group.
    /// </summary>
    public bool GetIsSuit(uint itemID)
    {
        Item_t_footprint config = GetConfig(itemID);
        return config != null && (config.f_Group_Male != 0 || config.f_Group_Female != 0);
    }

    /// <summary>
    /// The footprint of a suit group for one sex; null when the group has none.
    /// </summary>
    public Item_t_footprint SuitByGroup(uint group, bool isBoy)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            if ((isBoy ? Array[i].f_Group_Male : Array[i].f_Group_Female) == group)
                return Array[i];
        }
        return null;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_footprint Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_footprint.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_footprint;
        });
    }
}
