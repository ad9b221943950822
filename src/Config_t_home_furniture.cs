/*
 * Indexes home furniture rows and builds lazy views over them. These views are the default row for
 * each type, item ids grouped by FurnitureType, door items grouped by room, empty-ground tiles
 * grouped by room, and the tab lists for style and furniture. GetFurnitureInfosByType gathers the
 * ids for one tab and splits them into owned, buyable, locked and used-up groups. It then sorts
 * each group by the chosen order and concatenates the groups the filter bits allow. Every view is
 * built from configDic, so a row left out by its filter is invisible everywhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Room;
using UnityEngine;

public class Config_t_home_furniture : ScriptableObject
{
    private Dictionary<uint, Item_t_home_furniture> m_configDic;

    /// <summary>
    /// Item ids for each FurnitureType, leaving out ground rows (f_FurnitureOnGround 3). It is
    /// built by InitFurnitureType.
    /// </summary>
    private Dictionary<FurnitureType, List<uint>> m_TypeDic;

    /// <summary>
    /// Door ids grouped by the first number of f_FurniturePosition, which is read as the room.
    /// </summary>
    private Dictionary<byte, List<uint>> m_FixPosItems;

    /// <summary>
    /// The single unpriced, non-ground row for each type.
    /// </summary>
    private Dictionary<FurnitureType, Item_t_home_furniture> m_DicDefault;
    /// <summary>
    /// Ground rows grouped by the room taken from their position.
    /// </summary>
    private Dictionary<byte, List<uint>> m_EmptyFurniture;

    /// <summary>
    /// Every FurnitureShow value except the three style values. It is filled once by
    /// InitFurnitureType.
    /// </summary>
    private List<FurnitureShow> m_ListShowFurniture = new List<FurnitureShow>();

    private List<FurnitureShow> m_ListShowStyle = new List<FurnitureShow>();

    public Dictionary<uint, Item_t_home_furniture> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_furniture>();
                foreach (var item in Array)
                {
                    // A row is kept only if it has a size, has type 0, 1 or 21, or is a ground
                    // row. Any other row is missing from configDic, so ContainsKey is false and
                    // GetFurnitureInfo returns null for it.
                    if (!string.IsNullOrEmpty(item.f_FurnitureSize)
                        || item.f_FurnitureType == 0
                        || item.f_FurnitureType == 1
                        || item.f_FurnitureType == 21
                        || item.f_FurnitureOnGround == 3)
                    {
                        m_configDic[item.f_ItemID] = item;
                    }
                }
            }
            return m_configDic;
        }
    }

    public bool ContainsKey(uint itemId)
    {
        return configDic.ContainsKey(itemId);
    }

    private void InitDefault()
    {
        if (m_DicDefault == null)
        {
            m_DicDefault = new Dictionary<FurnitureType, Item_t_home_furniture>();
            foreach (var item in configDic)
            {
                if (string.IsNullOrEmpty(item.Value.f_Price) && item.Value.f_FurnitureOnGround != 3)//默认没有价格，并且不是地图物品
                {
                    // Add throws if two qualifying rows share a type, so the table may hold at
                    // most one unpriced non-ground row per type.
                    m_DicDefault.Add((FurnitureType)item.Value.f_FurnitureType, item.Value);
                }
            }
        }
    }

    public Item_t_home_furniture GetDefaultFurniture(FurnitureType type)
    {
        InitDefault();
        // The indexer throws when the type has no default row.
        return m_DicDefault[type];
    }

    public bool CheckDefaultFurniture(uint itemId)
    {
        InitDefault();
        // Linear scan over the default rows, one per type.
        foreach (var item in m_DicDefault)
        {
            if (item.Value.f_ItemID == itemId)
            {
                return true;
            }
        }
        return false;
    }

    public Item_t_home_furniture GetFurnitureInfo(uint itemId)
    {
        if (!configDic.ContainsKey(itemId)) return null;
        var config = configDic[itemId];

        return config;
    }

    public void GetFurnitureHigh(uint itemId, out byte width, out byte height)
    {
        width = 0;
        height = 0;
        Item_t_home_furniture config = GetFurnitureInfo(itemId);
        // Width and height stay 0 for an unknown item or an empty size. A size of "2,3" gives
        // width 2 and height 3. Parsing throws if a part is missing or lies outside 0 to 255.
        if (config != null && !string.IsNullOrEmpty(config.f_FurnitureSize))
        {
            string[] wh = config.f_FurnitureSize.Split(',');
            width = byte.Parse(wh[0]);
            height = byte.Parse(wh[1]);
        }
    }

    private void InitFurnitureType()
    {
        if (m_TypeDic == null)
        {
            m_TypeDic = new Dictionary<FurnitureType, List<uint>>();
            // Every defined type is given a list first, so later m_TypeDic[...] lookups for
            // defined types never throw. A row whose type value is not defined in the enum is
            // skipped below.
            foreach (FurnitureType type in Enum.GetValues(typeof(FurnitureType)))
            {
                if (!m_TypeDic.ContainsKey(type))
                {
                    m_TypeDic.Add(type, new List<uint>());
                }
            }
            foreach (var item in configDic)
            {
                FurnitureType type = (FurnitureType)item.Value.f_FurnitureType;
                if (m_TypeDic.ContainsKey(type))
                {
                    //去掉地图物体
                    if (item.Value.f_FurnitureOnGround != 3)
                        m_TypeDic[type].Add(item.Key);
                }
            }


            // Each show value goes to exactly one of the two lists, in the order Enum.GetValues
            // returns.
            foreach (FurnitureShow item in Enum.GetValues(typeof(FurnitureShow)))
            {
                if (item == FurnitureShow.StyleFloor || item == FurnitureShow.StyleWall || item == FurnitureShow.StylePos)
                {
                    if (!m_ListShowStyle.Contains(item))
                    {
                        m_ListShowStyle.Add(item);
                    }
                }
                else
                {
                    if (!m_ListShowFurniture.Contains(item))
                    {
                        m_ListShowFurniture.Add(item);
                    }
                }
            }
        }

        // Built separately from the block above, and it needs m_TypeDic[Doors], which that block
        // creates. A position of "2,5" files the door under room 2.
        if (m_FixPosItems == null)
        {
            m_FixPosItems = new Dictionary<byte, List<uint>>();
            foreach (var item in m_TypeDic[FurnitureType.Doors])
            {
                if (!string.IsNullOrEmpty(configDic[item].f_FurniturePosition))
                {
                    string[] position = configDic[item].f_FurniturePosition.Split(',');
                    byte key = byte.Parse(position[0]);
                    if (!m_FixPosItems.ContainsKey(key))
                    {
                        m_FixPosItems.Add(key, new List<uint>());
                    }
                    m_FixPosItems[key].Add(item);
                }
            }
        }
    }

    public List<uint> EmptyFurniture(byte roomId)
    {
        if (m_EmptyFurniture == null)
        {
            m_EmptyFurniture = new Dictionary<byte, List<uint>>();
            foreach (var item in configDic)
            {
                if (item.Value.f_FurnitureOnGround == 3)//空地贴图
                {
                    string[] position = item.Value.f_FurniturePosition.Split(',');
                    // Only positions that have a room part are used, so a single number or an
                    // empty position is skipped.
                    if (position.Length > 1)//存在房间
                    {
                        byte key = byte.Parse(position[0]);
                        if (!m_EmptyFurniture.ContainsKey(key))
                        {
                            m_EmptyFurniture.Add(key, new List<uint>());
                        }
                        if (!m_EmptyFurniture[key].Contains(item.Value.f_ItemID))
                        {
                            m_EmptyFurniture[key].Add(item.Value.f_ItemID);
                        }
                    }
                }
            }
        }
        // An unknown room gets a new empty list. A known room gets the cached list itself, so
        // changes made by the caller persist.
        if (!m_EmptyFurniture.ContainsKey(roomId))
        {
            return new List<uint>();
        }
        return m_EmptyFurniture[roomId];
    }

    public List<FurnitureShow> GetTitles(bool isStyle)
    {
        // Makes sure both tab lists are filled, then returns the cached lists themselves.
        InitFurnitureType();
        if (isStyle)
        {
            return m_ListShowStyle;
        }
        else
        {
            return m_ListShowFurniture;
        }
        
    }

    public List<uint> GetFurnitureInfosByType(FurnitureShow type, FurnitureFilter filter, FurnitureSort sort, Dictionary<uint, int> counts, byte roomId, byte level)
    {
        // The counts dictionary must not be null. Every id gathered here comes from configDic, so
        // the configDic[...] lookups below always find their row.
        InitFurnitureType();
        List<uint> items = new List<uint>();
        switch (type)
        {
            case FurnitureShow.StyleFloor:
                items.AddRange(m_TypeDic[FurnitureType.FloorMat]);
                break;
            case FurnitureShow.StyleWall:
                items.AddRange(m_TypeDic[FurnitureType.WallPaper]);
                break;
            case FurnitureShow.StylePos:
                // Style positions are the door items fixed to this room. A room with none gives
                // nothing.
                items.AddRange(m_FixPosItems.ContainsKey(roomId) ? m_FixPosItems[roomId] : new List<uint>());
                break;
            case FurnitureShow.WallCecoration:
                items.AddRange(m_TypeDic[FurnitureType.WallLocker]);
                items.AddRange(m_TypeDic[FurnitureType.Curtain]);
                items.AddRange(m_TypeDic[FurnitureType.Mural]);
                items.AddRange(m_TypeDic[FurnitureType.WallCecoration]);
                items.AddRange(m_TypeDic[FurnitureType.Clock]);
                break;
            case FurnitureShow.Furniture:
                items.AddRange(m_TypeDic[FurnitureType.Carpet]);
                items.AddRange(m_TypeDic[FurnitureType.Bed]);
                items.AddRange(m_TypeDic[FurnitureType.Sofa]);
                items.AddRange(m_TypeDic[FurnitureType.Locker]);
                items.AddRange(m_TypeDic[FurnitureType.Fireplace]);
                break;
            case FurnitureShow.TablesChairs:
                items.AddRange(m_TypeDic[FurnitureType.TablesChairs]);
                break;
            case FurnitureShow.Electrical:
                items.AddRange(m_TypeDic[FurnitureType.Electrical]);
                items.AddRange(m_TypeDic[FurnitureType.Lamps]);
                break;
            case FurnitureShow.Bath:
                items.AddRange(m_TypeDic[FurnitureType.Bath]);
                break;
            case FurnitureShow.Kitchenware:
                items.AddRange(m_TypeDic[FurnitureType.Kitchenware]);
                break;
            case FurnitureShow.Decorations:
                items.AddRange(m_TypeDic[FurnitureType.Plant]);
                items.AddRange(m_TypeDic[FurnitureType.Mirror]);
                items.AddRange(m_TypeDic[FurnitureType.MusicalInstrument]);
                items.AddRange(m_TypeDic[FurnitureType.Luggage]);
                break;
            case FurnitureShow.Other:
                items.AddRange(m_TypeDic[FurnitureType.Other]);
                break;
            default:
                break;
        }
        List<uint> usedItems = new List<uint>();
        List<uint> buyItems = new List<uint>();
        List<uint> surplusZeroItems = new List<uint>();
        List<uint> unlock = new List<uint>();
        // The ids are split into four groups, checked in this order. Any id the player owns (count
        // above 0) goes to the owned group even if it is locked. An id that is not locked and has
        // f_Buytimes 1 goes to the buyable group, and one with f_Buytimes 0 goes to the used-up
        // group. Everything else goes to the last group. Example: at level 3, an item that unlocks
        // at 5 with count 0 goes to the last group, but with count 2 it goes to the owned group.
        for (int i = 0, max = items.Count; i < max; ++i)
        {
            // True means the unlock level is above the current level, so the item is still locked.
            bool isUnLock = configDic[items[i]].f_HomeLevelOfUnlock > level;
            if (counts.ContainsKey(items[i]) && counts[items[i]] > 0)
            {
                usedItems.Add(items[i]);
            }
            else if (!isUnLock && configDic[items[i]].f_Buytimes == 1)//有次数的
            {
                buyItems.Add(items[i]);
            }
            else if (!isUnLock && configDic[items[i]].f_Buytimes == 0)
            {
                surplusZeroItems.Add(items[i]);
            }
            else
            {
                unlock.Add(items[i]);
            }
        }

        switch (sort)
        {
            case FurnitureSort.Default://置顶>解锁要求LV>解锁要求等级>继承原表排序
                usedItems = SortByTop(usedItems);
                buyItems = SortByTop(buyItems);
                surplusZeroItems = SortByTop(surplusZeroItems);
                // The last group sorts by f_Top descending, then by unlock level ascending.
                // List.Sort is not stable, so tied rows can come out in any order.
                unlock.Sort((s1, s2) => {
                    return configDic[s2].f_Top.CompareTo(configDic[s1].f_Top) == 0
                    ? configDic[s1].f_HomeLevelOfUnlock.CompareTo(configDic[s2].f_HomeLevelOfUnlock)
                    : configDic[s2].f_Top.CompareTo(configDic[s1].f_Top);
                });
                break;
            case FurnitureSort.Down:
                usedItems = SortByMagnificenceDown(usedItems);
                buyItems = SortByMagnificenceDown(buyItems);
                surplusZeroItems = SortByMagnificenceDown(surplusZeroItems);
                unlock = SortByMagnificenceDown(unlock);
                break;
            case FurnitureSort.Up:
                usedItems = SortByMagnificenceUp(usedItems);
                buyItems = SortByMagnificenceUp(buyItems);
                surplusZeroItems = SortByMagnificenceUp(surplusZeroItems);
                unlock = SortByMagnificenceUp(unlock);
                break;
            default:
                break;
        }
        // Each flag selects one group. The groups are appended as owned, buyable, locked, then
        // used-up, whatever order the flags are given in.
        bool hasUsed = (filter & FurnitureFilter.CanUse) != 0;
        bool hasBuy = (filter & FurnitureFilter.CanBuy) != 0;
        bool hasUnBuy = (filter & FurnitureFilter.CanNotBuy) != 0;
        bool hasUnlock = (filter & FurnitureFilter.Unlock) != 0;
        // The gathering list is reused and returned as the result.
        items.Clear();
        if (hasUsed)
        {
            items.AddRange(usedItems);
        }
        if (hasBuy)
        {
            items.AddRange(buyItems);
        }
        if (hasUnlock)
        {
            items.AddRange(unlock);
        }
        if (hasUnBuy)
        {
            items.AddRange(surplusZeroItems);
        }
        return items;
    }

    public List<uint> SortByMagnificenceDown(List<uint> items)
    {
        // Sorts the caller's list in place by f_Magnificence, highest first, and returns the same
        // list.
        items.Sort((s1, s2) => {
            return configDic[s2].f_Magnificence.CompareTo(configDic[s1].f_Magnificence);
        });
        return items;
    }

    public List<uint> SortByMagnificenceUp(List<uint> items)
    {
        // Sorts in place by f_Magnificence, lowest first.
        items.Sort((s1, s2) => {
            return configDic[s1].f_Magnificence.CompareTo(configDic[s2].f_Magnificence);
        });
        return items;
    }

    public List<uint> SortByTop(List<uint> items)
    {
        // The lambda names its parameters in reverse, which makes the order f_Top descending.
        // Example: tops 5 and 1 compare as 1 against 5, which is negative, so the row with top 5
        // comes first.
        items.Sort((s2, s1) => {
            return configDic[s1].f_Top.CompareTo(configDic[s2].f_Top);
        });
        return items;
    }

    public bool IsFilteredItemOfFurniture(ItemBagFilter_Furniture type, ClientData.ClientItemData item)
    {
        if (item == null)
            return false;
        // An item without a furniture row, or one that configDic left out, never matches. The
        // following line looks the row up a second time.
        if (GetFurnitureInfo(item.ItemID) == null)
            return false;
        FurnitureType furnitureType = (FurnitureType)GetFurnitureInfo(item.ItemID).f_FurnitureType;

        switch (type)
        {
            // These groupings are the same ones the tab switch in GetFurnitureInfosByType uses.
            case ItemBagFilter_Furniture.All:
                return true;
            case ItemBagFilter_Furniture.WallCecoration:
                return furnitureType == FurnitureType.WallLocker
                    || furnitureType == FurnitureType.Curtain
                    || furnitureType == FurnitureType.Mural
                    || furnitureType == FurnitureType.WallCecoration
                    || furnitureType == FurnitureType.Clock;
            case ItemBagFilter_Furniture.Furniture:
                return furnitureType == FurnitureType.Carpet
                    || furnitureType == FurnitureType.Bed
                    || furnitureType == FurnitureType.Sofa
                    || furnitureType == FurnitureType.Locker
                    || furnitureType == FurnitureType.Fireplace;
            case ItemBagFilter_Furniture.TablesChairs:
                return furnitureType == FurnitureType.TablesChairs;
            case ItemBagFilter_Furniture.Electrical:
                return furnitureType == FurnitureType.Electrical
                    || furnitureType == FurnitureType.Lamps;
            case ItemBagFilter_Furniture.Bath:
                return furnitureType == FurnitureType.Bath;
            case ItemBagFilter_Furniture.Kitchenware:
                return furnitureType == FurnitureType.Kitchenware;
            case ItemBagFilter_Furniture.Decorations:
                return furnitureType == FurnitureType.Plant
                    || furnitureType == FurnitureType.Mirror
                    || furnitureType == FurnitureType.MusicalInstrument
                    || furnitureType == FurnitureType.Luggage;
            case ItemBagFilter_Furniture.Other:
                return furnitureType == FurnitureType.Other;
            // Filter values not listed here give false.
            default:
                break;
        }

        return false;
    }

    public Item_t_home_furniture[] Array;
    public static Config_t_home_furniture Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        // Singleton is assigned only in this callback, so it stays null until the callback runs or
        // if the asset is not this type.
        NormalAssetItem item = new NormalAssetItem("data/t_home_furniture.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_furniture;
        });
    }
}
