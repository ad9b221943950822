/*
 * Holds the baby travel photo rows as a Unity asset, indexed by f_PhotoID. Init loads
 * "data/t_baby_travel_photo.u", and the callback sets Singleton, so lookups work only after that
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_baby_travel_photo : ScriptableObject
{
    #region multilist
    private Dictionary<uint, Item_t_baby_travel_photo> m_configDic = null;
    public Dictionary<uint, Item_t_baby_travel_photo> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_travel_photo>();
                foreach (var item in Array)
                {
                    // Built once on first access; a repeated photo ID keeps the later row.
                    m_configDic[item.f_PhotoID] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_travel_photo[] Array;

    public Item_t_baby_travel_photo GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        // Unknown photo IDs give null.
        return null;
    }

    #endregion
    #region 不需要修改的代码
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_travel_photo Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_travel_photo.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_travel_photo;
        });
    }
    #endregion
    #endregion
}
