/*
 * Holds the activity value table as a Unity asset, indexed by f_VctiveValue, and reports the
 * largest such value. Singleton is set by the Load callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_active : ScriptableObject
{
    private Dictionary<uint, Item_t_active> m_configDic;
    /// <summary>
    /// 0 means not computed yet; the maximum is cached after the first MaxActiveValue call finds a
    /// non-zero value.
    /// </summary>
    private uint m_MaxActiveValue = 0;
    public Item_t_active[] Array;
    
    public Dictionary<uint,Item_t_active> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_active>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_VctiveValue] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_active GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    public uint MaxActiveValue()
    {
        // If the table is empty or every value is 0, the cache stays 0, so the scan repeats on
        // each call and 0 is returned. Values 20, 60 and 100 give 100 from the scan the first time
        // and then from the cache.
        if (m_MaxActiveValue == 0)
        {
            foreach (Item_t_active config in configDic.Values)
            {
                if (config.f_VctiveValue > m_MaxActiveValue)
                {
                    m_MaxActiveValue = config.f_VctiveValue;
                }
            }
        }
        return m_MaxActiveValue;
    }

    public static Config_t_active Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_active.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_active;
        });
    }
}
