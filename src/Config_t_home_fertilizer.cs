/*
 * Indexes home fertilizer rows by f_ItemID, building the dictionary once from Array on first use.
 * Singleton is set in the callback of the load that Init starts.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class Config_t_home_fertilizer : ScriptableObject
{
    private Dictionary<uint, Item_t_home_fertilizer> m_configDic;

    public Dictionary<uint, Item_t_home_fertilizer> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_fertilizer>();
                foreach (var item in Array)
                {
                    // Rows with the same item id overwrite each other, so the last one wins.
                    m_configDic[item.f_ItemID] = item;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_home_fertilizer GetConfig(uint key)
    {
        // A missing key gives null.
        if (!configDic.ContainsKey(key)) return null;

        var config = configDic[key];

        return config;
    }
    public Item_t_home_fertilizer[] Array;
    public static Config_t_home_fertilizer Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_home_fertilizer.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_fertilizer;
        });
    }
}
