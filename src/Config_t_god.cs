using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

/// <summary>
/// Gods keyed by f_GodID, in the order they follow one another.
/// </summary>
public class Config_t_god : ScriptableObject
{
    private Dictionary<uint, Item_t_god> m_configDic;
    public Item_t_god[] Array;

    public Dictionary<uint, Item_t_god> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_god>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_GodID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_GodID. Returns null when it is missing.
    /// </summary>
    public Item_t_god GetConfig(uint id)
    {
        Item_t_god config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// True when the god is the last row of the table, which no god follows.
    /// </summary>
    public bool CheckIsLastGod(uint godID)
    {
        return Array.Length > 0 && Array[Array.Length - 1].f_GodID == godID;
    }

    /// <summary>
    /// The position of a stage in the god's '|'-separated f_SacrificeStageID; -1 when the god or
    /// the stage is missing.
    /// </summary>
    public int GetStageIndex(uint godID, uint stageID)
    {
        Item_t_god config = GetConfig(godID);
        if (config == null || string.IsNullOrEmpty(config.f_SacrificeStageID))
            return -1;
        return System.Array.IndexOf(config.f_SacrificeStageID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries), stageID.ToString());
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_god Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_god.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_god;
        });
    }
}
