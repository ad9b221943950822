using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

#if UNITY_EDITOR
[CreateAssetMenu(fileName = "Config_t_area", menuName = "CreateConfigs/Config_t_area", order = 1)]
#endif
public class Config_t_area : ScriptableObject
{
    private Dictionary<uint, Item_t_area> m_configDic = null;
    private Dictionary<uint, Item_t_area> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_area>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_AreaId] = item;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_area[] Array;

    public Item_t_area GetConfig(uint areaId)
    {
        Item_t_area item;
        return configDic.TryGetValue(areaId, out item) ? item : null;
    }

    public bool IsShow()
    {
        return configDic.Count > 0;
    }

    #region Static

    /// <summary>
    /// 单一实例
    /// </summary>
    public static Config_t_area Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_area.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_area;
        });
    }
    #endregion
}
