/*
 * Holds cumulative check-in reward rows keyed by f_Cumulative_signed and loads the asset into
 * Singleton through the bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_cumulative_check_days : ScriptableObject
{
    private Dictionary<uint, Item_t_cumulative_check_days> m_configDic = null;

    public Item_t_cumulative_check_days[] Array = null;

    public Dictionary<uint, Item_t_cumulative_check_days> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_cumulative_check_days>();
                // Built once on first read of configDic. A later row with the same count replaces
                // an earlier one, and a null Array makes this loop throw.
                foreach (var v in Array)
                {
                    m_configDic[v.f_Cumulative_signed] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_cumulative_check_days GetConfig(uint key)
    {
        // Returns null when no row exists for the given cumulative count.
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }

        return null;
    }

    public static Config_t_cumulative_check_days Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_cumulative_check_days.u");
            // Singleton changes only when this callback runs.
            item.Load(() =>
            {
                Config_t_cumulative_check_days.Singleton = item.AssetObj as Config_t_cumulative_check_days;
            });
        }


}
