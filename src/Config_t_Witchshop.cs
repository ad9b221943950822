/*
 * Describes exchange shop rows and the asset that indexes them by f_ExchangeID. Each row lazily
 * turns its reward and material strings into ClientItemData through GameHelper.ParseRewardItem and
 * caches them. A row decides whether its limit is reached by reading the running exchange totals
 * in ClientActivity.Singleton, and it localizes its name on every read. The table's Singleton
 * comes from the Load callback started by Init.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;

[System.Serializable]
public class Item_t_Witchshop
{
    public uint f_ExchangeID;
    public string f_ItemID;
    public string f_ItemName_old;
    public string f_MaterialItem;
    public ushort f_Gender; 
    public uint f_ExchangeLimit;
    public ushort f_New;
    public uint HasBuyCount = 0;
    
    private ClientData.ClientItemData mRewardItemData;
    public ClientData.ClientItemData RewardItemData
    {
        get
        {
            if (mRewardItemData == null)
            {
               // Parsed on the first read only, so later edits to f_ItemID are not picked up by
               // the cached object.
               var reward = GameHelper.ParseRewardItem(f_ItemID);
               mRewardItemData = ClientData.ClientItemData.CreateItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
            }
            return mRewardItemData;
        }
    }

    private ClientData.ClientItemData mMaterialData;
    public ClientData.ClientItemData MaterialData
    {
        get
        {
            if (mMaterialData == null)
            {
                var mater = GameHelper.ParseRewardItem(f_MaterialItem);
                mMaterialData = ClientData.ClientItemData.CreateItem(mater.m_nItemID, mater.m_nCount, mater.m_nMatune);
            }
            return mMaterialData;
        }
    }

    public bool CantExcharge
    {
        get
        {
            // The cast keeps only the low 8 bits, so the total map is looked up by f_ExchangeID
            // modulo 256: ID 258 reads the entry for 2.
            byte type = (byte)f_ExchangeID;
            // A limit of 0 never blocks, and missing exchange info or no entry for the type also
            // count as allowed. With limit 5 and a recorded total of 5 the result is true.
            if (f_ExchangeLimit > 0 && ClientData.ClientActivity.Singleton._BusineExchangeInfo != null
                                    && ClientData.ClientActivity.Singleton._BusineExchangeInfo.m_mapTotal != null
                                    && ClientData.ClientActivity.Singleton._BusineExchangeInfo.m_mapTotal.ContainsKey(type)
                                    && ClientData.ClientActivity.Singleton._BusineExchangeInfo.m_mapTotal[type] >= f_ExchangeLimit)
            {
                return true;

            }
            return false;
        }
    }

    public string f_ItemName
    {
        // Looked up through Localization.Get on every read; the result is not cached.
        get { return Localization.Get(f_ItemName_old); }
    }

    
}

public class Config_t_Witchshop : ScriptableObject
{
    private Dictionary<uint, Item_t_Witchshop> m_configDic;

    public Item_t_Witchshop[] Array;

    public Dictionary<uint, Item_t_Witchshop> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Witchshop>();

                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ExchangeID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    public Item_t_Witchshop GetConfig(uint exchangeId)
    {
        if (configDic.ContainsKey(exchangeId))
        {
            return configDic[exchangeId];
        }

        return null;
    }


    public static Config_t_Witchshop Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_Witchshop.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Witchshop;
        });
    }

}
