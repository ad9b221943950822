/*
 * Serves the home level table from an asset bundle, looked up by f_HomeLevel. On first read the
 * rows are indexed into configDic. GetConfig returns null for a level that has no row.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_level : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_level> m_configDic = null;
    public Item_t_home_level[] Array;
    public Dictionary<uint, Item_t_home_level> configDic
    {
        get {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_level>();
                foreach (var i in Array)
                {
                    // Assigns by indexer, so if two rows share a level the later one wins and no
                    // exception is thrown.
                    m_configDic[i.f_HomeLevel] = i;
                }
            } 
            return m_configDic;
        }
    }
    public Item_t_home_level GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Null until the load callback started by Init has run, or if the asset is not of this type.
    /// </summary>
    public static Config_t_home_level Singleton
    {
        get;
        private set;
    }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_home_level.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_level;
        });
    }
}
