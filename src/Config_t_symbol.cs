/*
 * Loads the spirit fortune table and indexes its rows by f_ID on first use, so callers can fetch a
 * row by ID or get null for an unknown one. The table becomes available through Singleton once the
 * Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using XEvent;
using ClientData;
using UnityGMClient.Network.Utility;

/// <summary>
/// 精灵族运势系统
/// </summary>
public class Config_t_symbol : ScriptableObject
{
    private Dictionary<uint, Item_t_symbol> m_configDic = null;
    public Dictionary<uint, Item_t_symbol> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_symbol> { };
                foreach (Item_t_symbol itemConfig in Array)
                {
                    // Assigning by key means duplicate IDs do not throw and the last row in Array
                    // wins. Rows added after the first access are not indexed.
                    m_configDic[itemConfig.f_ID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_symbol GetConfig(uint key)
    {
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_symbol[] Array;
    public static Config_t_symbol Singleton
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
        var item = new NormalAssetItem("data/t_symbol.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the loaded asset is not a Config_t_symbol.
            Config_t_symbol.Singleton = item.AssetObj as Config_t_symbol;
        });
    }
}
