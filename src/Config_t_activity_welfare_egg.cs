/*
 * Holds the egg welfare table rows as a Unity asset and looks them up by f_Index. Init loads
 * "data/t_activity_welfare_egg.u", and the load callback stores the asset in Singleton. Singleton
 * stays null until that callback runs, so callers must wait for it before using GetConfig or
 * GetEggItemIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_activity_welfare_egg : ScriptableObject
{
    private Dictionary<uint, Item_t_activity_welfare_egg> m_configDic = null;
    public Dictionary<uint, Item_t_activity_welfare_egg> configDic
    {
        get
        {
            // The index is built once from Array on first access, so later changes to Array are
            // not seen. Rows sharing an f_Index overwrite each other, and the last one wins.
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity_welfare_egg>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_Index] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_activity_welfare_egg[] Array;

    public Item_t_activity_welfare_egg GetConfig(uint id)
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

    public List<uint> GetEggItemIds()
    {
        var ret = new List<uint>();
        // Walks the indexed rows, not Array, so a row replaced by a duplicate f_Index is skipped.
        // For example, rows with item IDs 7, 7, 9 give [7, 9].
        foreach (var config in configDic)
        {
            if (!ret.Contains(config.Value.f_ItemID))
            {
                ret.Add(config.Value.f_ItemID);
            }
        }
        return ret;
    }

    #region Static
    /// <summary>
    /// 单一实例
    /// </summary>
    public static Config_t_activity_welfare_egg Singleton { get; private set; }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }

    /// <summary>
    /// 从AssetBundle中加载
    /// </summary>
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_activity_welfare_egg.u");
        asset.Load(() =>
        {
            // The 'as' cast leaves Singleton null if the loaded asset is of another type.
            Singleton = asset.AssetObj as Config_t_activity_welfare_egg;
        });
    }
    #endregion
}
