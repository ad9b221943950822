/*
 * Indexes blind box series rows by series ID. It answers whether a series is time-limited and
 * whether it is open at a given server time. An empty end date marks a permanent series, which
 * both checks treat as unlimited and always open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_blindbox_series : ScriptableObject
{
    private Dictionary<uint, Item_t_blindbox_series> m_configDic = null;

    public Item_t_blindbox_series[] Array = null;

    public Dictionary<uint, Item_t_blindbox_series> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_blindbox_series>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_BlindBoxSeriesID] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_blindbox_series GetConfig(uint key)
    {
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }

        return null;
    }

    /// <summary>
    /// 是否为限时系列
    /// </summary>
    /// <returns></returns>
    public bool isLimitedTime(Item_t_blindbox_series config)
    {
        // A null or empty f_EndDate makes the series unlimited; the begin date is not considered
        // here.
        if (string.IsNullOrEmpty(config.f_EndDate) || config.f_EndDate == "")
        {
            return false;
        }

        return true;
    }

    public bool IsOpen(Item_t_blindbox_series m_Config, DateTime currServerDate)
    {
        if (string.IsNullOrEmpty(m_Config.f_EndDate) || m_Config.f_EndDate == "")
        {
            return true;
        }

        DateTime beginDate;
        // Unparseable dates stay at DateTime.MinValue, so a bad end date keeps the series closed
        // at every time.
        DateTime.TryParse(m_Config.f_BeginDate, out beginDate);
        DateTime endDate;
        DateTime.TryParse(m_Config.f_EndDate, out endDate);

        // Both bounds are exclusive: at exactly the begin or end instant the series counts as
        // closed.
        if (currServerDate > beginDate
            && currServerDate < endDate)
        {
            return true;
        }

        return false;
    }

    public static Config_t_blindbox_series Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_blindbox_series.u");
            item.Load(() =>
            {
                Config_t_blindbox_series.Singleton = item.AssetObj as Config_t_blindbox_series;
            });
        }

}
