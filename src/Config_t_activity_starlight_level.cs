/*
 * Holds the starlight level table as a Unity asset, indexed by f_Level. GetConfig takes a level
 * number and returns null for a level with no row. Singleton is set by the Load callback started
 * by Init and stays null until that callback runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_activity_starlight_level : ScriptableObject
{
    private Dictionary<uint, Item_t_activity_starlight_level> m_configDic;
    public Item_t_activity_starlight_level[] Array;
    
    public Dictionary<uint,Item_t_activity_starlight_level> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity_starlight_level>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    // A repeated f_Level keeps only the last row in Array.
                    m_configDic[Array[i].f_Level] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activity_starlight_level GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        
        return null;
    }


    public static Config_t_activity_starlight_level Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_starlight_level.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_starlight_level;
        });
    }
}
