/*
 * Holds check-in rows keyed by f_Days and loads the asset into Singleton through the bundle
 * loader; GetConfig returns null for a day count with no row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_check : ScriptableObject
{
    private Dictionary<uint, Item_t_check> m_configDic = null;

    public Item_t_check[] Array = null;

    public Dictionary<uint, Item_t_check> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_check>();
                // The dictionary is built from Array on first access, and a repeated f_Days keeps
                // the last row.
                foreach (var v in Array)
                {
                    m_configDic[v.f_Days] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_check GetConfig(uint key)
    {
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }

        return null;
    }

    public static Config_t_check Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_check.u");
            // Singleton is assigned only when the load callback runs.
            item.Load(() =>
            {
                Config_t_check.Singleton = item.AssetObj as Config_t_check;
            });
        }

}
