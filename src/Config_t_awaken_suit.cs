/*
 * Describes awaken suits: each row keeps a SuitID, asset paths, and one flag per clothing slot.
 * ClothTypes turns the flags into the list of affected slots. Config_t_awaken_suit indexes the
 * rows by f_SuitID once Init has loaded "data/t_awaken_suit.u" and its callback has set Singleton.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;
using UnityEngine;

[Serializable]
public class Item_t_awaken_suit
{
    /// <summary>
    /// Cache filled by ClothTypes; callers get this same list instance, so changing it changes the
    /// cache.
    /// </summary>
    private List<ItemCloth_3rdType> _clothTypes;

    public uint f_SuitID;
    public string f_SuitName_old;
    public string f_ActionPath;
    public string f_EffectPath;
    public uint f_AnimationTime;
    public uint f_Hair;
    public uint f_Coat;
    public uint f_Pants;
    public uint f_Shoes;
    public uint f_Socks;
    public uint f_Gloves;
    public string f_Effect_1;
    public string f_Effect_2;
    public string f_ActionPath_1;

    public List<ItemCloth_3rdType> ClothTypes
    {
        get
        {
            // An empty list counts as not built. A suit with no flag set to 1 therefore rebuilds a
            // new empty list on every read.
            if (_clothTypes == null || _clothTypes.Count == 0)
            {
                _clothTypes = new List<ItemCloth_3rdType>();
                // Only a value of exactly 1 selects a slot, and slots are added in the fixed order
                // Hair, Coat, Pants, Shoes, Socks, Gloves. For example, f_Hair = 1 and f_Shoes = 1
                // give [Hair, Shoes].
                if (f_Hair == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Hair);
                if (f_Coat == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Coat);
                if (f_Pants == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Pants);
                if (f_Shoes == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Shoes);
                if (f_Socks == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Socks);
                if (f_Gloves == 1)
                    _clothTypes.Add(ItemCloth_3rdType.Gloves);
            }

            return _clothTypes;
        }
    }
    public string f_SuitName
    {
        get
        {
            // Resolves the stored key through Localization on every read; the result is not
            // cached.
            return Localization.Get(f_SuitName_old);
        }
    }
}

public class Config_t_awaken_suit : ScriptableObject
{
    private Dictionary<uint, Item_t_awaken_suit> m_configDic = null;
    public Dictionary<uint, Item_t_awaken_suit> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_awaken_suit>();
                foreach (var item in Array)
                {
                    // The last row wins if two suits share an f_SuitID.
                    m_configDic[item.f_SuitID] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_awaken_suit[] Array;

    public Item_t_awaken_suit GetConfig(uint key)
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
    public static Config_t_awaken_suit Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_awaken_suit.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_awaken_suit;
        });
    }
    #endregion
}
