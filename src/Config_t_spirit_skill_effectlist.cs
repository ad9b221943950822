/*
 * Loads the per-frame spirit skill effect table and indexes its rows by f_SkillID on first use.
 * Lookups return null for an unknown key. The table becomes available through Singleton once the
 * Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;

/// <summary>
/// 精灵技能帧特效
/// </summary>
public class Config_t_spirit_skill_effectlist : ScriptableObject
{
    private Dictionary<uint, Item_t_spirit_skill_effectlist> m_configDic = null;
    public Dictionary<uint, Item_t_spirit_skill_effectlist> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_skill_effectlist> { };
                foreach (Item_t_spirit_skill_effectlist itemConfig in Array)
                {
                    // Each skill ID maps to a single row here. If several rows share an ID, only
                    // the last one in Array is reachable through GetConfig.
                    m_configDic[itemConfig.f_SkillID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_spirit_skill_effectlist GetConfig(uint key)
    {
        if (false == configDic.ContainsKey(key)) { return null; }
        return configDic[key];
    }

    public Item_t_spirit_skill_effectlist[] Array;
    /// <summary>
    /// Null until the load callback runs, and also null if the loaded asset is not this type.
    /// </summary>
    public static Config_t_spirit_skill_effectlist Singleton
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
        var item = new NormalAssetItem("data/t_spirit_skill_effectlist.u");
        item.Load(() =>
        {
            Config_t_spirit_skill_effectlist.Singleton = item.AssetObj as Config_t_spirit_skill_effectlist;
        });
    }
}
