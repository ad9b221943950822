/*
 * Indexes growth-guidance rows by f_TypeID and derives the list of tabs from the rows flagged to
 * show in the guidance. InitData rebuilds both the dictionary and the tab list, and it runs on
 * every read of configDic or tagDataList. Reading either one also resets minTagType.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class Config_t_guidance_of_growth : ScriptableObject
{
    /// <summary>
    /// One tab: a type value and its display name, copied from the first row of a run of that type.
    /// </summary>
    public class UpGuideGrowthTagItemData
    {
        public uint typeEnum = 0;

        public string typeName = "";
    }

    private List<UpGuideGrowthTagItemData> m_tagDataList = new List<UpGuideGrowthTagItemData>();

    public List<UpGuideGrowthTagItemData> tagDataList
    {
        get {
            // Rebuilds on every read, so each read returns a new list and earlier copies go stale.
            InitData();
            return m_tagDataList;
        }
    }

    private Dictionary<uint, Item_t_guidance_of_growth> m_configDic;

    /// <summary>
    /// Holds the type of the first shown row. It is only current after configDic or tagDataList has
    /// been read.
    /// </summary>
    public uint minTagType = 0;

    public Dictionary<uint, Item_t_guidance_of_growth> configDic
    {
        get
        {
            InitData();
            return m_configDic;
        }
    }

    private void InitData()
    {
        m_tagDataList = new List<UpGuideGrowthTagItemData>();
        m_configDic = new Dictionary<uint, Item_t_guidance_of_growth>();
        uint prevType = 0;
        foreach (var item in Array)
        {
            // Rows with the same f_TypeID overwrite each other, so the last one wins.
            m_configDic[item.f_TypeID] = item;
            if(item.f_ShowInGuidance == 1)
            {
                if(prevType == 0)
                {
                    minTagType = item.f_TypeEnum;
                }
                // A tab is added each time a shown row's type differs from the previous shown
                // row's type. Rows of one type must therefore be contiguous, because types 2, 2,
                // 3, 2 give the tabs 2, 3, 2.
                if(prevType != item.f_TypeEnum)
                {
                    prevType = item.f_TypeEnum;
                    UpGuideGrowthTagItemData tagData = new UpGuideGrowthTagItemData();
                    tagData.typeEnum = item.f_TypeEnum;
                    tagData.typeName = item.f_TypeName;
                    m_tagDataList.Add(tagData);
                }                
            }
        }
    }

    public Item_t_guidance_of_growth GetConfig(uint key)
    {
        // Each configDic read rebuilds the data, so this call builds it twice. It returns null for
        // a missing key.
        if (!configDic.ContainsKey(key)) return null;

        var config = configDic[key];

        return config;
    }

    public List<Item_t_guidance_of_growth> GetConfigListByType(uint type)
    {
        var configs = new List<Item_t_guidance_of_growth>();
        // Matches on f_TypeEnum, not on the dictionary key, and returns rows in dictionary order.
        foreach (var item in configDic)
        {
            if(item.Value.f_TypeEnum == type)
            {
                configs.Add(item.Value);
            }
        }
        return configs;
    }

    public Item_t_guidance_of_growth[] Array;
    public static Config_t_guidance_of_growth Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_guidance_of_growth.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_guidance_of_growth;
        });
    }
}
