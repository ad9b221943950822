/*
 * Holds the VIP gift table as a Unity asset and indexes it by VIP level rather than by an ID
 * column, so GetConfig(id) expects a level number. Singleton is assigned in the Load callback
 * started by Init and is null before then, or if the loaded asset is another type.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_VIPgift : ScriptableObject
{
    private Dictionary<uint, Item_t_VIPgift> m_configDic;
    public Item_t_VIPgift[] Array;
    
    public Dictionary<uint,Item_t_VIPgift> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_VIPgift>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    // There is one row per level; a repeated f_VIPLevel keeps only the last row.
                    m_configDic[Array[i].f_VIPLevel] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_VIPgift GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        
        return null;
    }

    public static Config_t_VIPgift Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_VIPgift.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_VIPgift;
        });
    }
}
