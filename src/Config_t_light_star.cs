using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// 魔力星: the stars of the star signs, keyed by f_StarID.
/// </summary>
public class Config_t_light_star : ScriptableObject
{
    private Dictionary<uint, Item_t_light_star> m_configDic = null;
    public Dictionary<uint, Item_t_light_star> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_light_star> { };
                foreach (Item_t_light_star itemConfig in Array)
                {
                    m_configDic[itemConfig.f_StarID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_light_star GetConfig(uint key)
    {
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_light_star[] Array;
    public static Config_t_light_star Singleton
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
        var item = new NormalAssetItem("data/t_light_star.u");
        item.Load(() =>
        {
            Config_t_light_star.Singleton = item.AssetObj as Config_t_light_star;
        });
    }
}
