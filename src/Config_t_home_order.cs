/*
 * Serves the home order table, keyed by f_TaskId, and the row type for it. Each Item_t_home_order
 * parses its demand and reward strings into RewardItemElem lists the first time they are read. It
 * then returns the same cached list on every later read. The task name is passed through
 * Localization on each access.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_order : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_order> m_configDic = null;
    public Item_t_home_order[] Array;
    public Dictionary<uint, Item_t_home_order> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_order>();
                foreach (var i in Array)
                {
                    // Rows are added with Add, so a repeated f_TaskId throws ArgumentException.
                    configDic.Add(i.f_TaskId, i);
                }
            }
            return m_configDic;
        }
    }
    public Item_t_home_order GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        else
        {
            return null;
        }
    }

    public static Config_t_home_order Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_order.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_order;
        });
    }
}

[Serializable]
public class Item_t_home_order
{
    /// <summary>
    /// These caches are not serialized, so they start null after the asset loads and are built from
    /// the string fields on first use.
    /// </summary>
    [NonSerialized]
    List<UnityGMClient.RewardItemElem> demandItemList;
    [NonSerialized]
    List<UnityGMClient.RewardItemElem> rewardItemList;

    public uint f_TaskId;
    public string f_TaskName_old;
    public string f_ItemID;
    public uint f_TaskLevel;
    public string f_CurrencyReward;
    public string f_MaterialReward;

    public List<UnityGMClient.RewardItemElem> DemandItemList
    {
        get 
        {
            if (demandItemList == null)
            {
                demandItemList = new List<UnityGMClient.RewardItemElem>();
                // f_ItemID holds '|'-separated entries of "itemID,count,m_nMatune". For example,
                // "1001,5,0|1002,3,1" gives two elements. Empty entries are dropped.
                string[] szItems = f_ItemID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, iLen = szItems.Length; i < iLen; i++)
                {
                    string[] szItemInfo = szItems[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    UnityGMClient.RewardItemElem item = new UnityGMClient.RewardItemElem();
                    // Each entry needs at least three comma-separated numbers. Fewer throws
                    // IndexOutOfRangeException, and text that is not a number throws
                    // FormatException.
                    item.m_nItemID = uint.Parse(szItemInfo[0]);
                    item.m_nCount = uint.Parse(szItemInfo[1]);
                    item.m_nMatune = int.Parse(szItemInfo[2]);
                    demandItemList.Add(item);
                }
            }
            // Callers get the cached list itself, so any change they make to it stays for later
            // reads.
            return demandItemList;
        }
    }

    public List<UnityGMClient.RewardItemElem> RewardItemList
    {
        get 
        {
            if(rewardItemList == null)
            {
                rewardItemList = new List<UnityGMClient.RewardItemElem>();
                // The currency reward is always the first element, followed by the material
                // rewards.
                UnityGMClient.RewardItemElem currencyReward = new UnityGMClient.RewardItemElem();
                // f_CurrencyReward must hold one "itemID,count,m_nMatune" entry. An empty string
                // leaves currentArray empty, and reading index 0 throws.
                string[] currentArray = f_CurrencyReward.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                currencyReward.m_nItemID = uint.Parse(currentArray[0]);
                currencyReward.m_nCount = uint.Parse(currentArray[1]);
                currencyReward.m_nMatune = int.Parse(currentArray[2]);
                rewardItemList.Add(currencyReward);
                // f_MaterialReward uses the same '|'-separated format as f_ItemID and may be
                // empty, which adds nothing.
                string[] szItems = f_MaterialReward.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, iLen = szItems.Length; i < iLen; i++)
                {
                    string[] szItemInfo = szItems[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    UnityGMClient.RewardItemElem item = new UnityGMClient.RewardItemElem();
                    item.m_nItemID = uint.Parse(szItemInfo[0]);
                    item.m_nCount = uint.Parse(szItemInfo[1]);
                    item.m_nMatune = int.Parse(szItemInfo[2]);
                    rewardItemList.Add(item);
                }
            }
            return rewardItemList;
        }
    }

    public string f_TaskName
    {
        get
        {
            // Looked up again on every read, so the result follows the current localization.
            return Localization.Get(f_TaskName_old);
        }
    }
}
