/*
 * Indexes blind box rows by style ID and filters them by series. The two filter methods scan all
 * rows and write into their own reused lists. The asset itself reaches Singleton through the
 * bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_blindbox : ScriptableObject
{
    private Dictionary<uint, Item_t_blindbox> m_configDic = null;
    /// <summary>
    /// Reused result list for a series filter, cleared at the start of each call.
    /// </summary>
    [NonSerialized]
    private List<Item_t_blindbox> _ListCurrSeriesItem = new List<Item_t_blindbox>();
    [NonSerialized]
    private List<Item_t_blindbox> _ListCurrItem = new List<Item_t_blindbox>();
    public Item_t_blindbox[] Array = null;

    public Dictionary<uint, Item_t_blindbox> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_blindbox>();
                foreach (var v in Array)
                {
                    // Built once; a later row with the same style ID replaces the earlier one.
                    m_configDic[v.f_BlindBoxStyleID] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_blindbox GetConfig(uint key)
    {
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }

        return null;
    }

    /// <summary>
    /// 取得当前系列在表内的所有数据
    /// </summary>
    public List<Item_t_blindbox> GetListCurrSeriesItem(uint seriesID)
    {
        // Returns every row of the series, hidden ones included. The list is shared, so the next
        // call overwrites what an earlier caller holds.
        _ListCurrSeriesItem.Clear();
        foreach (var v in configDic.Values)
        {
            if (seriesID == v.f_SeriesID)
            {
                _ListCurrSeriesItem.Add(v);
            }
        }

        return _ListCurrSeriesItem;
    }

    /// <summary>
    /// 取得当前系列实际上可以显示的所有物件
    /// </summary>
    public List<Item_t_blindbox> GetCurrItem(uint seriesID)
    {
        _ListCurrItem.Clear();
        foreach (var v in configDic.Values)
        {
            // Keeps only rows whose f_HideProbability is 0. For example, a series with three rows,
            // one of them at probability 5, yields two.
            if (seriesID == v.f_SeriesID && v.f_HideProbability == 0)
            {
                _ListCurrItem.Add(v);
            }
        }

        return _ListCurrItem;
    }

    public static Config_t_blindbox Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_blindbox.u");
            item.Load(() =>
            {
                Config_t_blindbox.Singleton = item.AssetObj as Config_t_blindbox;
            });
        }

}
