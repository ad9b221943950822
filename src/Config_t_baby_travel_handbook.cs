/*
 * Holds the baby travel handbook rows as a Unity asset, indexed by f_ItemID. Init loads
 * "data/t_baby_travel_handbook.u", and the load callback publishes the asset through Singleton,
 * which is null until it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_baby_travel_handbook : ScriptableObject
{
    #region multilist
    private Dictionary<uint, Item_t_baby_travel_handbook> m_configDic = null;
    public Dictionary<uint, Item_t_baby_travel_handbook> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_travel_handbook>();
                foreach (var item in Array)
                {
                    // Keyed by item ID; if two rows name the same item, only the last is reachable
                    // through GetConfig.
                    m_configDic[item.f_ItemID] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_travel_handbook[] Array;

    public Item_t_baby_travel_handbook GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        // An item ID with no row returns null.
        return null;
    }

    #endregion
    #region 不需要修改的代码
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_travel_handbook Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_travel_handbook.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_travel_handbook;
        });
    }
    #endregion
    #endregion
}
