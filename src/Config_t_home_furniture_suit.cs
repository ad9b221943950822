/*
 * Serves the furniture suit table loaded from an asset bundle, looked up by suit ID. The first
 * read of configDic turns the rows in Array into an index. GetListItem turns a suit's furniture
 * string into item IDs. GetListItems takes those IDs and sorts them into four groups using the
 * owned counts, the home level and the rows from Config_t_home_furniture. It then sorts the groups
 * and joins the ones the filter asks for. Singleton stays null until Init has run and its load
 * callback has completed.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_furniture_suit : UnityEngine.ScriptableObject
{
    /// <summary>
    /// Built once on the first read of configDic and then reused, so changes made to Array after
    /// that are not seen.
    /// </summary>
    Dictionary<uint, Item_t_home_furniture_suit> m_configDic = null;
    byte m_OldLevel = 0;
    public Item_t_home_furniture_suit[] Array;
    public Dictionary<uint, Item_t_home_furniture_suit> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_furniture_suit>();
                // Rows are inserted with Add, so two rows with the same f_SuitID throw
                // ArgumentException while the index is built.
                foreach (var i in Array)
                {
                    configDic.Add(i.f_SuitID, i);
                }
            }
            return m_configDic;
        }
    }
    public List<uint> GetListTitles()
    {
        // Returns a new list of the suit IDs, so callers can change it without touching the index.
        return new List<uint>(configDic.Keys);
    }
    //清除等级缓存数据
    public void ClearData()
    {
        m_OldLevel = 0;
    }

    /// <summary>
    /// 获取套装推荐信息
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public Item_t_home_furniture_suit GetFurnitureSuit(uint itemId)
    {
        if (configDic.ContainsKey(itemId))
        {
            return configDic[itemId];
        }
        return null;
    }

    /// <summary>
    /// 所有装饰物配置
    /// </summary>
    /// <param name="titleId"></param>
    /// <returns></returns>
    public List<uint> GetListItem(uint titleId)
    {
        List<uint> lstItems = new List<uint>();
        // An unknown suit ID gives an empty list, not null.
        if (configDic.ContainsKey(titleId))
        {
            // f_FurnitureList holds '|'-separated item IDs, e.g. "101|102|205" gives [101, 102,
            // 205]. An empty or non-numeric entry makes uint.Parse throw FormatException.
            string[] szItems = configDic[titleId].f_FurnitureList.Split('|');
            for (int i = 0, iLen = szItems.Length; i < iLen; i++)
            {
                lstItems.Add(uint.Parse(szItems[i]));
            }
        }
        return lstItems;
    }

    /// <summary>
    /// 根据筛选条件（CanUse,CanBuy,CanNotBuy,Unlock）排序获取所有装饰物配置
    /// </summary>
    /// <param name="titleId"></param>
    /// <returns></returns>
    public List<uint> GetListItems(uint titleId, Room.FurnitureFilter filter, Room.FurnitureSort sort, Dictionary<uint, int> counts, byte level)
    {
        List<uint> lstItems = GetListItem(titleId);
        List<uint> canUse = new List<uint>();
        List<uint> canBuy = new List<uint>();
        List<uint> canNotBuy = new List<uint>();
        List<uint> unLock = new List<uint>();

        Item_t_home_furniture item;
        bool lockLevel;
        // Each ID lands in exactly one group, tested in this order: owned (count above 0, even
        // while level-locked), unlocked with f_Buytimes 1, unlocked with f_Buytimes 0, and a last
        // group for everything else. The last group holds locked items and unlocked items whose
        // f_Buytimes has any other value.
        for (int i = 0, iLen = lstItems.Count; i < iLen; i++)
        {
            item = Config_t_home_furniture.Singleton.GetFurnitureInfo(lstItems[i]);
            // With level 5, an item that unlocks at 6 is locked and one that unlocks at 5 is not.
            lockLevel = item.f_HomeLevelOfUnlock > level;
            if (counts.ContainsKey(lstItems[i]) && counts[lstItems[i]] > 0)
            {
                //拥有数量大于0
                canUse.Add(lstItems[i]);
            }
            else if (!lockLevel && item.f_Buytimes == 1)
            {
                //限时购买可购买
                canBuy.Add(lstItems[i]);
            }
            else if (!lockLevel && item.f_Buytimes == 0)
            {
                //限时购买不可购买
                canNotBuy.Add(lstItems[i]);
            }
            else
            {
                //等级未解锁
                unLock.Add(lstItems[i]);
            }
        }
        switch (sort)
        {
            // Default keeps the first three groups in suit order and sorts only the last group by
            // unlock level, highest first. For example, unlock levels 3, 8, 5 become 8, 5, 3.
            case Room.FurnitureSort.Default:
                unLock.Sort((uint s1, uint s2) =>
                {
                    Item_t_home_furniture i1 = Config_t_home_furniture.Singleton.GetFurnitureInfo(s1);
                    Item_t_home_furniture i2 = Config_t_home_furniture.Singleton.GetFurnitureInfo(s2);
                    return i2.f_HomeLevelOfUnlock.CompareTo(i1.f_HomeLevelOfUnlock);
                }
                );
                break;
            case Room.FurnitureSort.Down:
                // Each sorted result is assigned back to its group, so the joining below uses the
                // sorted order.
                canUse = Config_t_home_furniture.Singleton.SortByMagnificenceDown(canUse);
                canBuy = Config_t_home_furniture.Singleton.SortByMagnificenceDown(canBuy);
                canNotBuy = Config_t_home_furniture.Singleton.SortByMagnificenceDown(canNotBuy);
                unLock = Config_t_home_furniture.Singleton.SortByMagnificenceDown(unLock);
                break;
            case Room.FurnitureSort.Up:
                canUse = Config_t_home_furniture.Singleton.SortByMagnificenceUp(canUse);
                canBuy = Config_t_home_furniture.Singleton.SortByMagnificenceUp(canBuy);
                canNotBuy = Config_t_home_furniture.Singleton.SortByMagnificenceUp(canNotBuy);
                unLock = Config_t_home_furniture.Singleton.SortByMagnificenceUp(unLock);
                break;
        }
        // filter is read as bit flags, so several groups can be asked for at once. A filter with
        // none of the four bits returns an empty list.
        bool f_CanUse = (filter & Room.FurnitureFilter.CanUse) != 0;
        bool f_CanBuy = (filter & Room.FurnitureFilter.CanBuy) != 0;
        bool f_CanNotBuy = (filter & Room.FurnitureFilter.CanNotBuy) != 0;
        bool f_UnLock = (filter & Room.FurnitureFilter.Unlock) != 0;
        // The four groups already hold every ID, so lstItems is cleared and reused as the output
        // list.
        lstItems.Clear();
        if (f_CanUse)
        {
            lstItems.AddRange(canUse);
        }
        if (f_CanBuy)
        {
            lstItems.AddRange(canBuy);
        }
        // The last group is appended before the f_Buytimes 0 group. The output order is therefore
        // owned, buyable, last group, not buyable.
        if (f_UnLock)
        {
            lstItems.AddRange(unLock);
        }
        if (f_CanNotBuy)
        {
            lstItems.AddRange(canNotBuy);
        }
        return lstItems;
    }

    public static Config_t_home_furniture_suit Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_furniture_suit.u");
        // Singleton is assigned only inside this callback. The as cast leaves it null if the
        // loaded asset is not of this type.
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_furniture_suit;
        });
    }
}
