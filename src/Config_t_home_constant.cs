/*
 * Loads the home constants asset. Init starts the load, and Singleton is assigned in its callback.
 * Each row also parses its pipe-separated buy-cost string into a cached list of numbers.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class Config_t_home_constant : ScriptableObject
{
    public Item_t_home_constant[] Array;

    #region 加载
    public static Config_t_home_constant Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_home_constant.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_constant;
        });
    }
    #endregion
}

[System.Serializable]
public class Item_t_home_constant
{
    /// <summary>
    /// Excluded from serialization; it is only a lazy cache of f_MoneyQuantity.
    /// </summary>
    [NonSerialized]
    private List<uint> buyOrderAvaliableTimesCost;

    public uint f_Index;
    
    public uint f_QuestNum;
    
    public uint f_OrderNum;
    
    public uint f_DailyHelpNum;
    
    public uint f_HelpHelpPoint;
    
    public uint f_DailySeedingTimes;
    
    public uint f_DailyFertilizationTimes;
    
    public uint f_FertilizationHelpPoint;
    
    public uint f_DailyWateringTimes;
    
    public uint f_WateringHelpPoint;
    
    public uint f_WateringHomeCoinAward;
    
    public uint f_LimitedLevelPurchase;
    
    public uint f_LimitedLevelOrder;
    
    public uint f_LimitedLevelMake;
    
    public uint f_LimitedLevelPet;
    
    public uint f_DropID;
    
    public uint f_OrderNumEx;
    
    public ushort f_CurrencyType;
    
    public string f_MoneyQuantity;
    
    public string f_WateringReward;

    public uint f_OrderNumMax;

    /// <summary>
    /// Built once on first read, and callers get the cached list itself, so changes they make to it
    /// persist.
    /// </summary>
    public List<uint> BuyOrderAvaliableTimesCost
    {
        get
        {
            if (buyOrderAvaliableTimesCost == null)
            {
                buyOrderAvaliableTimesCost = new List<uint>();
                // Empty segments are dropped, so "10|20||50" yields 10, 20, 50. A null
                // f_MoneyQuantity throws here.
                string[] items = f_MoneyQuantity.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < items.Length; i++)
                {
                    // A segment that is not an unsigned number, or that is too large for a uint,
                    // makes uint.Parse throw, and the cache is left partly filled.
                    buyOrderAvaliableTimesCost.Add(uint.Parse(items[i]));
                }
            }
            return buyOrderAvaliableTimesCost;
        }
    }
}
