/*
 * Holds the spirit shop exchange rows and answers, for each row, how often the player has
 * exchanged it, whether another exchange is allowed, and which items it gives and costs.
 * Item_t_spirit_shop reads the player's exchange records from the ClientSpirit singleton's
 * m_listSpiritExchange, keyed by f_ExchangeID. It checks the record's m_nType to pick either the
 * total or the weekly count, and compares that count with the row's limit. Reward and cost items
 * are parsed from their strings on first read and then cached. Config_t_spirit_shop is reachable
 * through Singleton only after the Load callback started by Init has run, and it builds its ID
 * lookup from Array on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using iGUI;
using ClientData;
using XEvent;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

/// <summary>
/// 精灵商店
/// </summary>
[Serializable]
public class Item_t_spirit_shop
{
    /// <summary>
    /// 总兑换次数
    /// </summary>
    public uint m_totalExchangeCount = 0;
    /// <summary>
    /// 每周兑换次数
    /// </summary>
    public uint m_weekExchangeCount = 0;

    /// <summary>
    /// Both item caches stay null until their property is first read, then keep the parsed item for
    /// the life of the row.
    /// </summary>
    private ClientItemData mRewardItemData = null;
    private ClientItemData mMaterialData = null;
    /// <summary>
    /// 兑换ID
    /// </summary>
	public uint f_ExchangeID;
    /// <summary>
    /// 兑换礼包类型 1 体验类兑换 2日常专属兑换 3灵种礼包兑换
    /// </summary>
    public ushort f_ShopType;
    /// <summary>
    /// 兑换类型
    /// </summary>
    public uint f_ShopID;
    /// <summary>
    /// 兑换奖励(itemID,Count,Matching(一般无))
    /// </summary>
    public string f_ItemID;
    /// <summary>
    /// 奖励品名字（废弃）旧的直接填写名称
    /// </summary>
    public string f_ItemName_old;
    /// <summary>
    /// 兑换消耗(itemID,Count,Matching(一般无))
    /// </summary>
    public string f_MaterialItem;
    /// <summary>
    /// 兑换性别限制（0：无限制；1：只能男性兑换；2：只能女性兑换）
    /// </summary>
    public ushort f_Gender;
    /// <summary>
    /// 角色总兑换次数（超过后不能再兑换）
    /// </summary>
    public uint f_LimitedTimes;
    /// <summary>
    /// 每周兑换次数（周一更新，超过后不能再兑换（和总限制次数同样））
    /// </summary>
    public uint f_WeekLimitedTimes;
    /// <summary>
    /// 第一优先级
    /// </summary>
    public uint f_First;

    /// <summary>
    /// 兑换次数总计
    /// </summary>
    public uint TotalExchangeCount
    {
        get
        {
            // A record counts toward the total only when its m_nType is 1, so a type-2 record
            // reads as 0 here. When no record matches, the cached field is left untouched and 0 is
            // returned.
            if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange != null && CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange.ContainsKey(f_ExchangeID) && CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nType == 1)
            {
                m_totalExchangeCount = CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nTotalTimes;
                return m_totalExchangeCount;
            }
            return 0;
        }
    }

    /// <summary>
    /// 周兑换次数
    /// </summary>
    public uint WeekExchangeCount
    {
        get
        {
            // Mirrors TotalExchangeCount but only for records with m_nType 2, returning the weekly
            // count m_nWeekTimes.
            if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange != null && CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange.ContainsKey(f_ExchangeID) && CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nType == 2)
            {
                m_weekExchangeCount = CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nWeekTimes;
                return m_weekExchangeCount;
            }
            return 0;
        }
    }

    public ClientItemData RewardItemData
    {
        get
        {
            // The string is parsed once, so a later change to f_ItemID is not reflected in the
            // cached item.
            if (mRewardItemData == null)
            {
                RewardItemElem item = GameHelper.ParseRewardItem(f_ItemID);
                mRewardItemData = ClientItemData.CreateItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
            }
            return mRewardItemData;
        }
    }

    public ClientItemData MaterialData
    {
        get
        {
            if (mMaterialData == null)
            {
                RewardItemElem item = GameHelper.ParseRewardItem(f_MaterialItem);
                mMaterialData = ClientItemData.CreateItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
            }
            return mMaterialData;
        }
    }

    /// <summary>
    /// No exchange list gives false, and a row with no record gives true. A type-1 record compares
    /// m_nTotalTimes with f_LimitedTimes, and a type-2 record compares m_nWeekTimes with
    /// f_WeekLimitedTimes. Any other type gives true. Example: type 1 with 3 exchanges and a limit
    /// of 3 gives 3 &lt; 3, which is false.
    /// </summary>
    public bool CanExcharge
    {
        get
        {
            if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange != null)
            {
                if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange.ContainsKey(f_ExchangeID))
                {
                    if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nType == 1)
                    {
                        return CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nTotalTimes < f_LimitedTimes;
                    }
                    else if (CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nType == 2)
                    {
                        return CSingleton<ClientSpirit>.Singleton.m_listSpiritExchange[f_ExchangeID].m_nWeekTimes < f_WeekLimitedTimes;
                    }
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The _old field holds a localization key, and the display name is looked up through
    /// Localization each time this is read.
    /// </summary>
    public string f_ItemName
    {
        get { return Localization.Get(f_ItemName_old); }
    }
}

public class Config_t_spirit_shop : ScriptableObject
{
    /// <summary>
    /// Built from Array only on first access, so rows added to Array afterwards are not indexed.
    /// </summary>
    private Dictionary<uint, Item_t_spirit_shop> m_configDic = null;
    public Dictionary<uint, Item_t_spirit_shop> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_spirit_shop> { };
                foreach (Item_t_spirit_shop itemConfig in Array)
                {
                    // Indexing assigns rather than adds, so duplicate exchange IDs do not throw
                    // and the last row in Array wins.
                    m_configDic[itemConfig.f_ExchangeID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_spirit_shop GetConfig(uint exchangeID)
    {
        // An unknown ID gives null rather than throwing.
        if (configDic.ContainsKey(exchangeID)) { return configDic[exchangeID]; }
        return null;
    }

    public Item_t_spirit_shop[] Array;
    /// <summary>
    /// Stays null until the load callback assigns it, so callers must not read it before Init's
    /// load has completed.
    /// </summary>
    public static Config_t_spirit_shop Singleton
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
        var item = new NormalAssetItem("data/t_spirit_shop.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the loaded asset is not a Config_t_spirit_shop.
            Config_t_spirit_shop.Singleton = item.AssetObj as Config_t_spirit_shop;
        });
    }
}
