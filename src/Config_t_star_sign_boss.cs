/*
 * Loads the star sign activity boss table and indexes its rows by f_BossID on first use, so
 * callers can fetch one boss row by ID. The table becomes available through Singleton once the
 * Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using iGUI;
using ClientData;
using XEvent;
using UnityGMClient.Network.Utility;

/// <summary>
/// 附体活动boss
/// </summary>
public class Config_t_star_sign_boss : ScriptableObject
{
    private Dictionary<uint, Item_t_star_sign_boss> m_configDic = null;
    public Dictionary<uint, Item_t_star_sign_boss> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_star_sign_boss> { };
                foreach (Item_t_star_sign_boss itemConfig in Array)
                {
                    // Assigning by key means duplicate boss IDs keep the last row in Array rather
                    // than throwing. The dictionary is built only once.
                    m_configDic[itemConfig.f_BossID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_star_sign_boss GetConfig(uint key)
    {
        // Returns null when no row has the requested boss ID.
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_star_sign_boss[] Array;
    public static Config_t_star_sign_boss Singleton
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
        var item = new NormalAssetItem("data/t_star_sign_boss.u");
        item.Load(() =>
        {
            // Singleton stays null if the loaded asset cannot be cast to this type.
            Config_t_star_sign_boss.Singleton = item.AssetObj as Config_t_star_sign_boss;
        });
    }
}
