using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

#if UNITY_EDITOR
/// <summary>
/// 配置文件：c:\svn\DailyDev\Script\Design\策划配置表\t_aquarium_hunger.txt
/// </summary>
[CreateAssetMenu(fileName = "Config_t_aquarium_hunger", menuName = "CreateConfigs/Config_t_aquarium_hunger", order = 1)]
#endif
public class Config_t_aquarium_hunger : ScriptableObject
{
    private Dictionary<uint, Item_t_aquarium_hunger> m_configDic = null;
    public Dictionary<uint, Item_t_aquarium_hunger> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_aquarium_hunger>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_Fish_Hunger] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_aquarium_hunger[] Array;

    public Item_t_aquarium_hunger GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_aquarium_hunger Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_aquarium_hunger.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_aquarium_hunger;
        });
    }
    #endregion
}
