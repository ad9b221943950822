/*
 * Holds the initial baby rows, keyed by f_BabyID, loaded from "data/t_baby_initial.u" into
 * Singleton. Building the index also parses each row's '|'-separated fashion string into
 * BabyFashion, so that array is filled only after configDic is first accessed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

[Serializable]
public class Item_t_baby_initial
{
    public uint f_BabyID;
    public uint f_Phase;
    public string f_BabyModel;
    public string f_BabyName_old;
    public string f_BabyHead;
    public string f_BabyFashion;
    public uint f_BabySex;

    public string f_BabyName
    {
        get
        {
            return Localization.Get(f_BabyName_old);
        }
    }
    /// <summary>
    /// Filled while configDic is built, one entry per '|'-separated part of f_BabyFashion.
    /// </summary>
    public uint[] BabyFashion;
}
public class Config_t_baby_initial : ScriptableObject
{
    private Dictionary<uint, Item_t_baby_initial> m_configDic = null;
    public Dictionary<uint, Item_t_baby_initial> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_baby_initial>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_BabyID] = item;
                    // A null f_BabyFashion throws here. An empty string splits into one empty
                    // part, which yields [0].
                    string[] fashions = item.f_BabyFashion.Split('|');
                    item.BabyFashion = new uint[fashions.Length];
                    for (int i = 0; i < fashions.Length; i++)
                    {
                        // A failed parse leaves 0 in that slot. For example, "101|abc|103" gives
                        // [101, 0, 103].
                        uint.TryParse(fashions[i], out item.BabyFashion[i]);
                    }
                }
            }

            return m_configDic;
        }
    }

    public Item_t_baby_initial[] Array;

    public Item_t_baby_initial GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }

        return null;
    }
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_baby_initial Singleton { get; private set; }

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
        NormalAssetItem asset = new NormalAssetItem("data/t_baby_initial.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_baby_initial;
        });
    }
    #endregion
}
