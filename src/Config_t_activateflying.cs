/*
 * Holds the activate-flying table as a Unity asset, indexed by f_ItemID so that any item ID can be
 * checked for a row. IsFlightItem and GetConfig both go through the lazily built dictionary.
 * Singleton is set by the Load callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_activateflying : ScriptableObject
{
    /// <summary>
    /// The index is not stored in the asset; it is built from Array on first use, and a repeated
    /// f_ItemID keeps the last row.
    /// </summary>
    [System.NonSerialized]
    private Dictionary<uint, Item_t_activateflying> m_configDic;
    public Item_t_activateflying[] Array;
    
    public Dictionary<uint,Item_t_activateflying> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activateflying>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ItemID] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activateflying GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    /// <summary>
    /// True exactly when the item ID has a row, which is the same test GetConfig makes before
    /// returning a non-null result.
    /// </summary>
    public bool IsFlightItem(uint key)
    {
        return configDic.ContainsKey(key);
    }


    public static Config_t_activateflying Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activateflying.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activateflying;
        });
    }
}
