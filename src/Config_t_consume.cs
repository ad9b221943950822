/*
 * Maps consumable resources between three keys: the table's consume ID, the eConsumeItemType enum
 * and the item ID. configDic is built once from Array, while ItemIdDic and ItemTypeDic rewrite
 * their entries from Array on every read. GetConsumeItemID and GetConsumeItemType fall back to 0
 * and None for unknown input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a consume type with an amount.
/// </summary>
public class ItemConsume
{
    public Config_t_consume.eConsumeItemType consumeType;
    public uint count;
}

public class Config_t_consume : ScriptableObject
{
    public Dictionary<uint, Item_t_consume> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_consume>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_ConsumeID] = v;
                }
            }
            return m_configDic;
        }
    }
    /// <summary>
    /// Maps consume ID to item ID, with the consume ID cast to the enum; for example, a row with
    /// f_ConsumeID 1 and f_ItemID 500 maps Gold to 500.
    /// </summary>
    public Dictionary<eConsumeItemType, uint> ItemIdDic
    {
        get
        {
            if (m_itemIdDic == null)
            {
                // The comparer hashes the enum by its underlying int value.
                m_itemIdDic = new Dictionary<eConsumeItemType, uint>(new ConsumeItemTypeEnumComparer());
            }
            // This loop sits outside the null check, so entries are rewritten from Array on every
            // read of the property.
            foreach (var v in Array)
            {
                m_itemIdDic[(eConsumeItemType)v.f_ConsumeID] = v.f_ItemID;
            }
            return m_itemIdDic;
        }
    }
    /// <summary>
    /// Reverse map from item ID to consume type; if two rows share an item ID, the later row wins.
    /// </summary>
    public Dictionary<uint, eConsumeItemType> ItemTypeDic
    {
        get
        {
            if (m_ItemTypeDic == null)
            {
                m_ItemTypeDic = new Dictionary<uint, eConsumeItemType>();
            }
            foreach (var v in Array)
            {
                m_ItemTypeDic[v.f_ItemID] = (eConsumeItemType)v.f_ConsumeID;
            }
            return m_ItemTypeDic;
        }
    }

    public Item_t_consume GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        return null;
    }

    private Dictionary<uint, Item_t_consume> m_configDic = null;
    private Dictionary<eConsumeItemType, uint> m_itemIdDic = null;
    private Dictionary<uint, eConsumeItemType> m_ItemTypeDic = null;



    public uint GetConsumeItemID(eConsumeItemType type)
    {
        // Each read of ItemIdDic here walks Array again; a type with no row returns 0.
        if (ItemIdDic.ContainsKey(type))
        {
            return ItemIdDic[type];
        }
        return 0;
    }

    public eConsumeItemType GetConsumeItemType(uint itemID)
    {
        // An item ID with no row yields eConsumeItemType.None.
        if (ItemTypeDic.ContainsKey(itemID))
        {
            return ItemTypeDic[itemID];
        }
        return eConsumeItemType.None;
    }

    /// <summary>
    /// Compares by enum value and hashes by its int value; used as the comparer of ItemIdDic.
    /// </summary>
    public class ConsumeItemTypeEnumComparer : IEqualityComparer<eConsumeItemType>
    {
        public bool Equals(eConsumeItemType x, eConsumeItemType y)
        {
            return x == y;
        }

        public int GetHashCode(eConsumeItemType x)
        {
            return (int)x;
        }
    }



    public static Config_t_consume Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
    {
        // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_consume.u");
        item.Load(() =>
        {
            Config_t_consume.Singleton = item.AssetObj as Config_t_consume;
        });
    }

    public Item_t_consume[] Array = null;

    /// <summary>
    /// Member values line up with f_ConsumeID, since both dictionaries cast between them directly.
    /// 36 and 48 have no named member, so such IDs become unnamed enum values.
    /// </summary>
    public enum eConsumeItemType
    {
        None = 0,
        Gold = 1,
        Pt = 2,
        Gem = 3,
        Exp = 4,
        Activeness = 5,
        RedCrystal = 6,
        SmallHorn = 7,
        BigHorn = 8,
        GroupHorn = 9,
        Apt = 10,
        GoldStar = 11,
        GemStar = 12,
        AngelCoin = 13,
        SpriteCoin = 14,
        GoldBell = 15,
        GroupCoin = 16,
        PartyPoints = 17,
        SpriteBall = 18,
        SpriteHatchCoin = 19,
        IdolCoin = 20,
        Fans = 21,
        ActGrabTreasureCoin = 22,
        ActWishStar = 23,
        ActReturnMedal = 24,
        ActMagicDurk = 25,
        ActLuckDice = 26,
        LoveTreeCoin = 27,
        LetterPaper = 28,
        PineCone = 29,
        SakuraCoin = 30,
        CardForRename = 31,
        StarExp = 32,
        ActGrabLuckStarCoin = 33,
        RainbowCoin = 34,
        IllustrationCion = 35,
        Family = 37,
        IdolEnergy = 38,
        FishMeat = 39,
        Courtyard = 40,
        ShootingStar = 41,
        Feed = 42,
        SirenExchange = 43,
        CarnivalResetCard = 44,
        MoodForLoveCoin = 45,
        ActivePoint = 46,
        SongZiTreasureKey = 47,
        TheCrystalSource = 49,
        Battle = 50,
        DanceBall = 51,
        MasterActive = 52,
		MasterBuild=53,
		MasterBond=54,
		MasterReputation=55,
		MasterHorn=56,
    }
};
