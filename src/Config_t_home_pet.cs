/*
 * Defines pet rows and the table that serves them by f_PetID. A row parses its price into a cached
 * item the first time it is read. CanExcharge checks the pets in the current home from
 * ClientData.ClientCourtyard. The table is loaded from an asset bundle by Init.
 */
using System;
using Common;
using System.Collections.Generic;

[Serializable]
public class Item_t_home_pet
{
    public uint HasBuyCount;

    /// <summary>
    /// The price item is not rebuilt after the first read, so a change to f_Price afterwards has no
    /// effect.
    /// </summary>
    private ClientData.ClientItemData mMaterialData = null;

    public uint f_PetID;
    public string f_PetName_old;
    public string f_PetResources;
    public byte f_PetQuality;
    public uint f_IDTouchMale;
    public uint f_IDFeedMale;
    public uint f_IDTouchFemale;
    public uint f_IDFeedFemale;
    public float f_PetModelHeight;
    public string f_Price;

    public ClientData.ClientItemData MaterialData
    {
        get 
        {
            if (mMaterialData == null)
            {
                // f_Price is parsed by GameHelper.ParseRewardItem, and its ID, count and m_nMatune
                // are passed to CreateItem.
                UnityGMClient.RewardItemElem gmItem =  GameHelper.ParseRewardItem(f_Price);
                mMaterialData = ClientData.ClientItemData.CreateItem(gmItem.m_nItemID,gmItem.m_nCount,gmItem.m_nMatune);
            }
            return mMaterialData;
        }
    }

    public string f_PetName
    {
        get
        {
            return Localization.Get(f_PetName_old);
        }
    }
    public bool CanExcharge
    {
        get 
        {
            // The cast keeps only the low byte, so f_PetID 257 compares as 1.
            byte petId = (byte)f_PetID;
            // Returns false as soon as any pet in the current home has this type ID, and true when
            // none does or the map is empty.
            foreach (var i in UnityGMClient.Network.Utility.CSingleton<ClientData.ClientCourtyard>.Singleton.CurHomeInfo.m_mapPet)
            {
                if (i.Value.m_nTypeID == petId)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

public class Config_t_home_pet : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_pet> m_configDic = null;
    public Item_t_home_pet[] Array;
    public Dictionary<uint, Item_t_home_pet> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_pet>();
                foreach (var i in Array)
                {
                    // Assigns by indexer, so if two rows share a pet ID the later one replaces the
                    // earlier.
                    m_configDic[i.f_PetID] = i;
                }
            }
            return m_configDic;
        }
    }
    public Item_t_home_pet GetConfig(uint exchangeId)
    {
        if (configDic.ContainsKey(exchangeId))
        {
            return configDic[exchangeId];
        }
        return null;
    }

    public static Config_t_home_pet Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_pet.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_pet;
        });
    }
}
