/*
 * Loads the spirit skill effect table and indexes its rows lazily for lookup. The table becomes
 * available through Singleton once the Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;

/// <summary>
/// The as cast in the load callback leaves Singleton null if the asset has another type.
/// </summary>
public class Config_t_spirit_skill_effect : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_skill_effect> m_configDic = null;
    public Dictionary<uint, Item_t_spirit_skill_effect> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_skill_effect> { };
                foreach (Item_t_spirit_skill_effect itemConfig in Array)
                {
                    // Rows are keyed by f_LevelTypeID, so the value passed to GetConfig is matched
                    // against that field whatever the parameter is called. With duplicate keys,
                    // the last row wins.
                    m_configDic[itemConfig.f_LevelTypeID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_spirit_skill_effect GetConfig(uint skillID)
    {
        // A key with no row gives null.
        if (!configDic.ContainsKey(skillID)) { return null; }
        return configDic[skillID];
    }

    public Item_t_spirit_skill_effect[] Array;
    public static Config_t_spirit_skill_effect Singleton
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
        var item = new NormalAssetItem("data/t_spirit_skill_effect.u");
        item.Load(() =>
        {
            Config_t_spirit_skill_effect.Singleton = item.AssetObj as Config_t_spirit_skill_effect;
        });
    }
}
