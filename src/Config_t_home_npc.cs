/*
 * Serves the home NPC table from an asset bundle, indexed by f_ID on first access. GetHomeNpc
 * returns the matching row, or null for an unknown ID.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_npc : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_npc> m_configDic = null;
    public Item_t_home_npc[] Array;
    public Dictionary<uint, Item_t_home_npc> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_npc>();
                foreach (var i in Array)
                {
                    // Uses Add, so two rows with the same f_ID throw ArgumentException while the
                    // index is built.
                    m_configDic.Add(i.f_ID, i);
                }
            }
            return m_configDic;
        }
    }
    public Item_t_home_npc GetHomeNpc(uint id)
    {
        if (!configDic.ContainsKey(id))
        {
            return null;
        }
        else
        {
            return configDic[id];
        }
    }

    public static Config_t_home_npc Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_npc.u");
        item.Load(() =>
        {
            // Singleton is assigned only here. The as cast yields null if the asset is of another
            // type.
            Singleton = item.AssetObj as Config_t_home_npc;
        });
    }
}
