/*
 * Holds the baby language rows, keyed by f_ID, loaded from "data/t_baby_language.u" into
 * Singleton. Besides GetConfig lookups, it exposes count, which is cached from the size of the
 * lazily built index.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network;

public class Config_t_baby_language : ScriptableObject
{
    /// <summary>
    /// Cache for count; 0 means not yet computed.
    /// </summary>
    private int m_count = 0;
    #region multilist
    private Dictionary<uint, Item_t_baby_language> m_configDic = null;
    public Dictionary<uint, Item_t_baby_language> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_language>();
                foreach (var item in Array)
                {
                    // A duplicate f_ID overwrites the earlier row, so count can be smaller than
                    // Array.Length.
                    m_configDic[item.f_ID] = item;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_baby_language[] Array;

    public Item_t_baby_language GetConfig(uint key)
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
    /// 单一实例
    /// </summary>
    public static Config_t_baby_language Singleton { get; private set; }

    /// <summary>
    /// 配置总数
    /// </summary>
    public int count
    {
        get
        {
            // Because 0 is the not-computed marker, an empty table reads configDic again on every
            // call, though configDic itself is already cached.
            if (m_count == 0)
            {
                // The number of distinct ids: 5 rows give 5, and an empty table
                // gives 0.
                m_count = configDic.Count;
            }
            return m_count;
        }
    }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_language.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_language;
        });
    }
    #endregion
    #endregion
}
