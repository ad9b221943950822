/*
 * Loads the sticker table and indexes its rows by f_GroupID on first use, so callers can fetch one
 * row per group. The table becomes available through Singleton once the Load callback started by
 * Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using XEvent;
using UnityGMClient.Network.Utility;

/// <summary>
/// 贴纸表
/// </summary>
public class Config_t_sticker : ScriptableObject
{
    private Dictionary<uint, Item_t_sticker> m_configDic = null;
    public Dictionary<uint, Item_t_sticker> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_sticker> { };
                foreach (Item_t_sticker itemConfig in Array)
                {
                    // Rows are keyed by group, so when several rows share an f_GroupID, only the
                    // last one in Array can be reached through GetConfig.
                    m_configDic[itemConfig.f_GroupID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_sticker GetConfig(uint key)
    {
        // A group with no row gives null.
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_sticker[] Array;
    public static Config_t_sticker Singleton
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
        var item = new NormalAssetItem("data/t_sticker.u");
        item.Load(() =>
        {
            // Singleton stays null if the loaded asset is not a Config_t_sticker.
            Config_t_sticker.Singleton = item.AssetObj as Config_t_sticker;
        });
    }
}
