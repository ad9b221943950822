/*
 * Loads the spirit skill table, indexes its rows by f_SkillID on first use, and turns a row's
 * f_Skilleffect string into a list of effect ID and duration pairs. The table becomes available
 * through Singleton once the Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using iGUI;

/// <summary>
/// 精灵技能搭配道具解锁消耗物品ID(3个)，搭配天赋道具，解锁消耗物品ID(3个)
/// </summary>
public class Config_t_spirit_skill : ScriptableObject
{
    /// <summary>
    /// One parsed entry from f_Skilleffect, made of an effect ID and how long it lasts.
    /// </summary>
    public struct EffectGroup
    {
        /// <summary>
        /// 效果ID
        /// </summary>
        public uint skillId;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float time;
    }

    private Dictionary<uint, Item_t_spirit_skill> m_configDic = null;
    public Dictionary<uint, Item_t_spirit_skill> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_skill> { };
                foreach (Item_t_spirit_skill itemConfig in Array)
                {
                    // Duplicate skill IDs overwrite one another, so the last row in Array is the
                    // one kept.
                    m_configDic[itemConfig.f_SkillID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_spirit_skill GetConfig(uint skillID)
    {
        if (!configDic.ContainsKey(skillID)) { return null; }
        return configDic[skillID];
    }

    public List<EffectGroup> GetEffectGroup(uint skillID)
    {
        List<EffectGroup> result = new List<EffectGroup>();
        // Writes the requested skill ID to the Unity log when the row or its effect string is
        // absent.
        if (GetConfig(skillID) == null || GetConfig(skillID).f_Skilleffect == null)
        {
            Debug.Log("===>" + skillID);
        }
        // The effect string has the form "id,time|id,time". For example, "101,3|102,5" yields
        // {101, 3} and {102, 5}. The time is parsed as a whole number and then stored as a float.
        string[] allStr = GetConfig(skillID).f_Skilleffect.Split('|');
        foreach (var groupStr in allStr)
        {
            string[] singleStr = groupStr.Split(',');

            EffectGroup eg;
            eg.skillId = uint.Parse(singleStr[0]);
            eg.time = uint.Parse(singleStr[1]);

            result.Add(eg);
        }
        return result;
    }

    public Item_t_spirit_skill[] Array;
    public static Config_t_spirit_skill Singleton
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
        var item = new NormalAssetItem("data/t_spirit_skill.u");
        item.Load(() =>
        {
            Config_t_spirit_skill.Singleton = item.AssetObj as Config_t_spirit_skill;
        });
    }
}
