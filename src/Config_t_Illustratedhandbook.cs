using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Handbook suits keyed by f_IllustratedHandbookID; f_Type is a HandBookType.
/// </summary>
public class Config_t_Illustratedhandbook : ScriptableObject
{
    private Dictionary<uint, Item_t_Illustratedhandbook> m_configDic;
    public Item_t_Illustratedhandbook[] Array;

    public Dictionary<uint, Item_t_Illustratedhandbook> IllHandBookDict
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Illustratedhandbook>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_IllustratedHandbookID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_IllustratedHandbookID. Returns null when it is missing.
    /// </summary>
    public Item_t_Illustratedhandbook GetConfig(uint id)
    {
        Item_t_Illustratedhandbook config;
        IllHandBookDict.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// The suits of one HandBookType, in table order.
    /// </summary>
    public List<Item_t_Illustratedhandbook> GetClothConfigsByType(HandBookType type)
    {
        List<Item_t_Illustratedhandbook> result = new List<Item_t_Illustratedhandbook>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_Type == (uint)type)
                result.Add(Array[i]);
        }
        return result;
    }

    List<Item_t_Illustratedhandbook> GetConfigsByTypes(params HandBookType[] types)
    {
        List<Item_t_Illustratedhandbook> result = new List<Item_t_Illustratedhandbook>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (System.Array.IndexOf(types, (HandBookType)Array[i].f_Type) >= 0)
                result.Add(Array[i]);
        }
        return result;
    }

    public List<Item_t_Illustratedhandbook> GetPlayerClothList
    {
        get { return GetClothConfigsByType(HandBookType.Cloth); }
    }

    public List<Item_t_Illustratedhandbook> GetSpilitList
    {
        get { return GetClothConfigsByType(HandBookType.Spirit); }
    }

    public List<Item_t_Illustratedhandbook> AccessoryClothList
    {
        get { return GetConfigsByTypes(HandBookType.Ring, HandBookType.Head, HandBookType.Tail, HandBookType.Neck, HandBookType.Face, HandBookType.Hand, HandBookType.Shouder, HandBookType.Leg); }
    }

    public List<Item_t_Illustratedhandbook> GetChildClothList
    {
        get { return GetConfigsByTypes(HandBookType.BabyCloth, HandBookType.BabyBack, HandBookType.BabyHead, HandBookType.BabyHand, HandBookType.BabyRide); }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_Illustratedhandbook Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_Illustratedhandbook.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Illustratedhandbook;
        });
    }
}
