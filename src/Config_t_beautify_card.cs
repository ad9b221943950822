/*
 * Indexes beautify card rows by f_Index and offers lookups on top of that dictionary. It maps a
 * row's numeric type to an EBeautifySetting, lists merge cards (type 5), and lists cards tied to
 * an exchange ID. The dictionary is built lazily from Array on first use, and the asset reaches
 * Singleton through the bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityGMClient;

public class Config_t_beautify_card : ScriptableObject
{
    private Dictionary<uint, Item_t_beautify_card> m_configDic = null;
    /// <summary>
    /// Shared result list for GetMergeCardByExchangeId, reused on every call.
    /// </summary>
    [NonSerialized]
    private List<Item_t_beautify_card> m_MergeCardList = new List<Item_t_beautify_card>();
    /// <summary>
    /// Filled lazily by GetMergeCard; null means it has not been built yet.
    /// </summary>
    [NonSerialized]
    private List<Item_t_beautify_card> m_MergeCard = null;

    public Item_t_beautify_card[] Array = null;

    public Dictionary<uint, Item_t_beautify_card> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_beautify_card>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_Index] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_beautify_card GetConfig(uint key)
    {
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }
        return null;
    }

    /// <summary>
    /// Types 0 to 5 map to card up, down, side, frame, background and merge; any other value
    /// returns EBeautifySetting.Max.
    /// </summary>
    public EBeautifySetting GetType(Item_t_beautify_card item)
    {
        switch (item.f_Type)
        {
            case 0:
                return EBeautifySetting.CardUp;
            case 1:
                return EBeautifySetting.CardDown;
            case 2:
                return EBeautifySetting.CardSide;
            case 3:
                return EBeautifySetting.CardFrame;
            case 4:
                return EBeautifySetting.CardBackground;
            case 5:
                return EBeautifySetting.CardMerge;
            default:
                return EBeautifySetting.Max;
        }
    }

    public List<Item_t_beautify_card> GetMergeCard()
    {
        // The merge list is built on the first call and reused afterwards, so rows are read from
        // configDic only once.
        if (m_MergeCard == null)
        {
            m_MergeCard = new List<Item_t_beautify_card>();
            foreach (var v in configDic)
            {
                if (v.Value.f_Type == 5)
                {
                    m_MergeCard.Add(v.Value);
                }
            }
            return m_MergeCard;
        }
        else
        {
            return m_MergeCard;
        }
    }

    /// <summary>
    /// 通过合作兑换Id获取卡片合成列表
    /// </summary>
    public List<Item_t_beautify_card> GetMergeCardByExchangeId(ushort exchangeId)
    {
        // The same list instance is cleared and refilled on each call, so a list returned earlier
        // changes too. Copy it if it must outlive the next call.
        m_MergeCardList.Clear();
        foreach (var v in configDic)
        {
            if (v.Value.f_Exchange == exchangeId)
            {
                m_MergeCardList.Add(v.Value);
            }
        }
        return m_MergeCardList;
    }

    public static Config_t_beautify_card Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_beautify_card.u");
            item.Load(() =>
            {
                Config_t_beautify_card.Singleton = item.AssetObj as Config_t_beautify_card;
            });
        }

}
