using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;

[Serializable]
public class Item_t_aquarium_exchange
{
    public uint f_ExchangeID = 0;

    public string f_ItemID;

    /// <summary>
    ///  名称
    /// </summary>
    public string f_ItemName_old;

    public string f_MaterialItem;

    /// <summary>
    /// 0.无要求 1.女性 2.男性
    /// </summary>
    public ushort f_Gender = 0;

    public UnityGMClient.RewardItemElem GetExchangeItem()
    {
        string[] tmpArr = f_ItemID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        UnityGMClient.RewardItemElem item = new UnityGMClient.RewardItemElem();
        if (tmpArr != null && tmpArr.Length > 0)
        {
            item.m_nItemID = UInt32.Parse(tmpArr[0]);
            item.m_nCount = UInt32.Parse(tmpArr[1]);
            item.m_nMatune = Int32.Parse(tmpArr[2]);
        }

        return item;
    }

    public UnityGMClient.RewardItemElem GetMaterialItem()
    {
        string[] tmpArr = f_MaterialItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        UnityGMClient.RewardItemElem item = new UnityGMClient.RewardItemElem();
        if (tmpArr != null && tmpArr.Length > 0)
        {
            item.m_nItemID = UInt32.Parse(tmpArr[0]);
            item.m_nCount = UInt32.Parse(tmpArr[1]);
            item.m_nMatune = Int32.Parse(tmpArr[2]);
        }

        return item;
    }

    public string f_ItemName
    {
        get
        {
            return Localization.Get(f_ItemName_old);
        }
    }
}


#if UNITY_EDITOR
/// <summary>
/// 配置文件：c:\svn\DailyDev\Script\Design\策划配置表\t_aquarium_exchange.txt
/// </summary>
[CreateAssetMenu(fileName = "Config_t_aquarium_exchange", menuName = "CreateConfigs/Config_t_aquarium_exchange", order = 1)]
#endif
public class Config_t_aquarium_exchange : ScriptableObject
{
    private Dictionary<uint, Item_t_aquarium_exchange> m_configDic = null;
    public Dictionary<uint, Item_t_aquarium_exchange> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_aquarium_exchange>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_ExchangeID] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_aquarium_exchange[] Array;

    public Item_t_aquarium_exchange GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_aquarium_exchange Singleton { get; private set; }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }

    /// <summary>
    /// 从AssetBundle中加载
    /// </summary>
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_aquarium_exchange.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_aquarium_exchange;
        });
    }
    #endregion
}
