using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

#if UNITY_EDITOR
/// <summary>
/// 配置文件：c:\svn\DailyDev\Script\Design\策划配置表\t_aquarium_constant.txt
/// </summary>
[CreateAssetMenu(fileName = "Config_t_aquarium_constant", menuName = "CreateConfigs/Config_t_aquarium_constant", order = 1)]
#endif
public class Config_t_aquarium_constant : ScriptableObject
{
    private Dictionary<uint, Item_t_aquarium_constant> m_configDic = null;
    public Dictionary<uint, Item_t_aquarium_constant> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_aquarium_constant>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_Index] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_aquarium_constant[] Array;

    public Item_t_aquarium_constant GetConfig(uint key)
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
    public static Config_t_aquarium_constant Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_aquarium_constant.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_aquarium_constant;
        });
    }
    #endregion
}
