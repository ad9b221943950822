/*
 * Holds the third baby study table as a Unity asset and finds rows by f_AbilityLevel. Init starts
 * loading "data/t_baby_study3.u", and the callback stores the asset in Singleton, which stays null
 * until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_baby_study3 : ScriptableObject
{
    #region multilist
    private Dictionary<uint, Item_t_baby_study3> m_configDic = null;
    public Dictionary<uint, Item_t_baby_study3> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_study3>();
                foreach (var item in Array)
                {
                    // Filled once from Array; a later row with the same ability level replaces an
                    // earlier one.
                    m_configDic[item.f_AbilityLevel] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_study3[] Array;

    public Item_t_baby_study3 GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    #endregion
    #region 不需要修改的代码
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_study3 Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_study3.u");
        asset.Load(() =>
        {
            // The cast yields null if the bundle holds an asset of a different type.
            Singleton = asset.AssetObj as Config_t_baby_study3;
        });
    }
    #endregion
    #endregion
}
