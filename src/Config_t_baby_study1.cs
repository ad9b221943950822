/*
 * Holds the first baby study table as a Unity asset with one row per ability level. Init loads
 * "data/t_baby_study1.u", and its callback sets Singleton, which stays null until then. GetConfig
 * then finds a row by f_AbilityLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_baby_study1 : ScriptableObject
{
    #region multilist
    private Dictionary<uint, Item_t_baby_study1> m_configDic = null;
    public Dictionary<uint, Item_t_baby_study1> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_study1>();
                foreach (var item in Array)
                {
                    // Keyed by ability level, so two rows for the same level leave only the later
                    // one. The index is built once and does not track later changes to Array.
                    m_configDic[item.f_AbilityLevel] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_study1[] Array;

    public Item_t_baby_study1 GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        // A level with no row returns null.
        return null;
    }

    #endregion
    #region 不需要修改的代码
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_study1 Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_study1.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_study1;
        });
    }
    #endregion
    #endregion
}
