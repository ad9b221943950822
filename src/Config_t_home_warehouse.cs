/*
 * Defines warehouse rows and the table that serves them by f_ItemID. Each row parses its sale
 * income string into one RewardItemElem and caches it. The name and gain path are localized on
 * every read. The table is loaded from an asset bundle through Init and indexed on first access.
 */
using System;
using System.Collections.Generic;
using Common;

[Serializable]
public class Item_t_home_warehouse
{
    /// <summary>
    /// Not serialized, so it is null after the asset loads and is parsed on the first read of
    /// Sale_income.
    /// </summary>
    [NonSerialized]
    UnityGMClient.RewardItemElem sale_income;

    public uint f_Order_ID;
    public uint f_ItemID;
    public string f_ItemName_old;
    public uint f_type;
    public uint f_Grade;
    public uint f_Sale_switch;
    public string f_Sale_income;
    public ushort f_Sale_type;
    public string f_GainPath_old;

    public string f_ItemName
    {
        get
        {
            return Localization.Get(f_ItemName_old);
        }
    }
    public UnityGMClient.RewardItemElem Sale_income
    {
        get 
        {
            if (sale_income == null)
            {
                sale_income = new UnityGMClient.RewardItemElem();
                // f_Sale_income is "itemID,count,m_nMatune", e.g. "3,200,0". An empty string gives
                // no entries, so the loop does not run and the element's fields are not set by
                // this code.
                string[] currentArray = f_Sale_income.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < currentArray.Length; i++)
                {
                    // Each pass reads the first three entries, so any entries after the third do
                    // not affect the result. One or two entries throw IndexOutOfRangeException.
                    sale_income.m_nItemID = uint.Parse(currentArray[0]);
                    sale_income.m_nCount = uint.Parse(currentArray[1]);
                    sale_income.m_nMatune =int.Parse(currentArray[2]);
                }
            }
            return sale_income;
        }
    }
    public string f_GainPath
    {
        get
        {
            return Localization.Get(f_GainPath_old);
        }
    }
}
public class Config_t_home_warehouse : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_warehouse> m_configDic = null;
    public Item_t_home_warehouse[] Array;
    public Dictionary<uint, Item_t_home_warehouse> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_warehouse>();
                foreach (var i in Array)
                {
                    // Assigns by indexer, so the later of two rows with the same f_ItemID wins.
                    m_configDic[i.f_ItemID] = i;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_home_warehouse GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        return null;
    }

    public static Config_t_home_warehouse Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_warehouse.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_warehouse;
        });
    }
}
