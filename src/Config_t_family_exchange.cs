using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

[Serializable]
public class Item_t_family_exchange
{
    [NonSerialized]
    private UnityGMClient.RewardItemElem exchangeItem;
    [NonSerialized]
    private UnityGMClient.RewardItemElem materialItem;
    public uint f_ExchangeID;
    public string f_ItemName { get { return Localization.Get(f_ItemName_old); } }
    public string f_ItemName_old;
    public string f_ItemID;
    public string f_MaterialItem;
    public ushort f_Gender;
    public byte f_ExchangeType;
    public ushort f_PreviewLicense;

    public UnityGMClient.RewardItemElem ExchangeItem
    {
        get
        {
            if(exchangeItem==null||exchangeItem.m_nItemID==0)
                exchangeItem = GameHelper.ParseRewardItem(f_ItemID);
            return exchangeItem;
        }
    }
    public UnityGMClient.RewardItemElem MaterialItem
    {
        get
        {
            if (materialItem == null || materialItem.m_nItemID == 0)
                materialItem = GameHelper.ParseRewardItem(f_MaterialItem);
            return materialItem;
        }
    }
}

public class Config_t_family_exchange : ScriptableObject
{
    public Item_t_family_exchange[] Array;
    [NonSerialized]
    List<Item_t_family_exchange> boyExchangeList;
    [NonSerialized]
    List<Item_t_family_exchange> girlExchangeList;
    [NonSerialized]
    byte cachedMySex;
    public List<Item_t_family_exchange> GetExchangeList(byte sex, byte mySex)//sex=1表示女的
    {
        if ((boyExchangeList == null) || (girlExchangeList == null) || (cachedMySex != mySex))
        {
            cachedMySex = mySex;
            boyExchangeList = new List<Item_t_family_exchange>();
            girlExchangeList = new List<Item_t_family_exchange>();
            for (int i = 0; i < Array.Length; i++)
            {
                if ((mySex == Array[i].f_Gender) || Array[i].f_Gender == 2 || Array[i].f_ExchangeType != 0)
                {
                    if (Array[i].f_Gender==0)
                    {
                        boyExchangeList.Add(Array[i]);
                    }
                    else if (Array[i].f_Gender==1)
                    {
                        girlExchangeList.Add(Array[i]);
                    }
                    else
                    {
                        boyExchangeList.Add(Array[i]);
                        girlExchangeList.Add(Array[i]);
                    }
                }
            }
        }
        if (sex == 0)
        {
            return boyExchangeList;
        }
        else
        {
            return girlExchangeList;
        }
    }

    public static Config_t_family_exchange Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_family_exchange.u");

        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_family_exchange;
        });
    }
}
