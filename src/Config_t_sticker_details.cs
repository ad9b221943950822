/*
 * Loads the sticker detail table. GetConfig returns one row per f_GroupID, and GetMaxNum counts
 * how many rows each group has. The table becomes available through Singleton once the Load
 * callback started by Init has run.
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
public class Config_t_sticker_details : ScriptableObject
{
    private Dictionary<uint, Item_t_sticker_details> m_configDic = null;
    public Dictionary<uint, Item_t_sticker_details> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_sticker_details> { };
                foreach (Item_t_sticker_details itemConfig in Array)
                {
                    // Because several detail rows can share a group, this index keeps only the
                    // last row of each group in Array order.
                    m_configDic[itemConfig.f_GroupID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_sticker_details GetConfig(uint key)
    {
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    /// <summary>
    /// Counts every row in the group by scanning all of Array on each call, so it sees the rows the
    /// dictionary drops. Example: three rows with group 4 give 3, and a group with no rows gives 0.
    /// The count is a ushort.
    /// </summary>
    public ushort GetMaxNum(uint key)
    {
        ushort num = 0;
        foreach(var item in Array)
        {
            if(item.f_GroupID == key)
            {
                num++;
            }
        }
        return num;
    }

    public Item_t_sticker_details[] Array;
    public static Config_t_sticker_details Singleton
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
        var item = new NormalAssetItem("data/t_sticker_details.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the asset has another type.
            Config_t_sticker_details.Singleton = item.AssetObj as Config_t_sticker_details;
        });
    }
}
