/*
 * Holds the second baby study table as a Unity asset keyed by f_AbilityLevel. Init loads
 * "data/t_baby_study2.u", and Singleton is set only when the load callback runs, so it is null
 * before that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_baby_study2 : ScriptableObject
{
    #region multilist
    private Dictionary<uint, Item_t_baby_study2> m_configDic = null;
    public Dictionary<uint, Item_t_baby_study2> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_study2>();
                foreach (var item in Array)
                {
                    // The index is built on the first lookup; for a repeated ability level, the
                    // last row in Array is kept.
                    m_configDic[item.f_AbilityLevel] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_study2[] Array;

    public Item_t_baby_study2 GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        // Levels without a row produce null, not an exception.
        return null;
    }

    #endregion
    #region 不需要修改的代码
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_study2 Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_study2.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_study2;
        });
    }
    #endregion
    #endregion
}
