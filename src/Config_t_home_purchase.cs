/*
 * Serves the home purchase table, keyed by f_ItemID. GetSelectPruchhase builds the list of items
 * to sell: it keeps rows that are shown, match the requested type and fall inside their time
 * window, then orders them by f_First. The table loads from an asset bundle through Init.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_purchase : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_purchase> m_configDic = null;
    public Item_t_home_purchase[] Array;
    public Dictionary<uint, Item_t_home_purchase> configDic
    {
        get 
        {
            if (m_configDic == null )
            {
                m_configDic = new Dictionary<uint, Item_t_home_purchase>();
                foreach (var i in Array)
                {
                    // Uses Add, so a repeated f_ItemID throws ArgumentException.
                    m_configDic.Add(i.f_ItemID, i);
                }
            }
            return m_configDic;
        }
    }
    public Item_t_home_purchase GetConfig(uint itemId)
    {
        if (!configDic.ContainsKey(itemId))
        {
            return null;
        }
        else
        {
            return configDic[itemId];
        }
    }

    /// <summary>
    /// 根据类型筛选可售卖商品
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public  List<Item_t_home_purchase> GetSelectPruchhase(UnityGMClient.EHomeItemType type)
    {
        List<Item_t_home_purchase> lstPruchase = new List<Item_t_home_purchase>();
        foreach (var i in configDic)
        {
            // An empty up or down time leaves that bound open. A non-empty one is parsed with
            // Convert.ToDateTime under the current culture, and text it cannot read throws
            // FormatException.
            bool f_UpTime = string.IsNullOrEmpty(i.Value.f_UpTime) || Convert.ToDateTime(i.Value.f_UpTime) <= DateTime.Now;
            bool f_DownTime = string.IsNullOrEmpty(i.Value.f_DownTime) || Convert.ToDateTime(i.Value.f_DownTime) >= DateTime.Now;
            // Only rows with f_Show equal to 1 are considered. A type of UnKnown matches every
            // f_ItemType.
            if(i.Value.f_Show == 1)
            if (type == UnityGMClient.EHomeItemType.UnKnown || type == (UnityGMClient.EHomeItemType)i.Value.f_ItemType)
            {
                // Both bounds must pass, so an item is listed only between its up time and its
                // down time.
                if (f_UpTime && f_DownTime)
                {
                    lstPruchase.Add(i.Value);
                }
            }
        }
        // Ascending by f_First. List.Sort is not stable, so rows with equal f_First may come out
        // in any order.
        lstPruchase.Sort((Item_t_home_purchase s1, Item_t_home_purchase s2) => { return s1.f_First.CompareTo(s2.f_First); });
        return lstPruchase;
    }

    public static Config_t_home_purchase Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_purchase.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_purchase;
        });
    }
}
