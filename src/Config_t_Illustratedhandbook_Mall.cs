using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Handbook shop goods keyed by f_ExchangeID.
/// </summary>
public class Config_t_Illustratedhandbook_Mall : ScriptableObject
{
    private Dictionary<uint, Item_t_Illustratedhandbook_Mall> m_configDic;
    public Item_t_Illustratedhandbook_Mall[] Array;

    public Dictionary<uint, Item_t_Illustratedhandbook_Mall> IllMallDict
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Illustratedhandbook_Mall>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ExchangeID] = Array[i];
                }
            }
            return m_configDic;
        }
    }


    /// <summary>
    /// The goods of one f_Type1 for the sex (f_Gender 2 is for both), in table order.
    /// </summary>
    public List<Item_t_Illustratedhandbook_Mall> GetConfigListByType(uint type, uint sex)
    {
        List<Item_t_Illustratedhandbook_Mall> result = new List<Item_t_Illustratedhandbook_Mall>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_Type1 == type && (Array[i].f_Gender == (byte)ClientData.Sex_Type.Both || Array[i].f_Gender == sex))
                result.Add(Array[i]);
        }
        return result;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_Illustratedhandbook_Mall Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_Illustratedhandbook_Mall.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Illustratedhandbook_Mall;
        });
    }
}
