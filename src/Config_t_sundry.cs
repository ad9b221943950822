/*
 * Holds miscellaneous key/value settings, indexed by f_SundryID in Config_t_sundry. Each row can
 * expose its f_Value as a parsed list of unsigned numbers and its tip text through localization.
 * The table becomes available through Singleton once the Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using ClientData;
using iGUI;

/// <summary>
/// 功能描述杂项表
/// </summary>
[Serializable]
public class Item_t_sundry
{
    /// <summary>
    /// Caches the parsed f_Value. It is NonSerialized, so it is rebuilt at runtime rather than
    /// stored in the asset.
    /// </summary>
    [NonSerialized]
    private List<uint> priceList;
    public uint f_SundryID;
    public string f_Value;
    public ushort f_CurrencyType;
    public string f_tips_old;
    public string f_ClassName;
    public string f_ClassNameType;
    /// <summary>
    /// Splits f_Value on '|' and parses each part as a uint on first read, then returns the cached
    /// list. Example: "10|20|50" gives [10, 20, 50]. Empty segments are not removed, so they reach
    /// uint.Parse.
    /// </summary>
    public List<uint> PriceList
    {
        get
        {
            if (null == priceList)
            {
                priceList = new List<uint>();
                foreach (var str in f_Value.Split('|'))
                {
                    priceList.Add(uint.Parse(str));
                }
            }
            return priceList;
        }
    }

    public string f_tips
    {
        // f_tips_old is a localization key that is resolved each time this is read.
        get { return Localization.Get(f_tips_old); }
    }
}

public class Config_t_sundry : ScriptableObject
{
    private Dictionary<uint, Item_t_sundry> m_configDic = null;
    public Dictionary<uint, Item_t_sundry> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_sundry> { };
                foreach (Item_t_sundry itemConfig in Array)
                {
                    // Rows are indexed once on first access, and a duplicate ID keeps the last row
                    // in Array.
                    m_configDic[itemConfig.f_SundryID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_sundry GetConfig(uint key)
    {
        // An unknown ID gives null.
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_sundry[] Array;
    public static Config_t_sundry Singleton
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
        var item = new NormalAssetItem("data/t_sundry.u");
        item.Load(() =>
        {
            // Singleton stays null if the asset is not a Config_t_sundry.
            Config_t_sundry.Singleton = item.AssetObj as Config_t_sundry;
        });
    }
}
