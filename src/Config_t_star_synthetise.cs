/*
 * Loads the star synthesis table and returns every row that belongs to a given star sign type. The
 * table becomes available through Singleton once the Load callback started by Init has run.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Config_t_star_synthetise : UnityEngine.ScriptableObject
{
    public Item_t_star_synthetise[] Array;

    /// <summary>
    /// Scans all of Array on every call and returns a new list in array order. The list is empty
    /// when no row's f_StarTypeID equals starSignId.
    /// </summary>
    public List<Item_t_star_synthetise> GetByStarSign(int starSignId)
    {
        List<Item_t_star_synthetise> list = new List<Item_t_star_synthetise>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_StarTypeID == starSignId)
            {
                list.Add(Array[i]);
            }
        }
        return list;
    }
    public static Config_t_star_synthetise Singleton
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
        var item = new NormalAssetItem("data/t_star_synthetise.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the asset has another type.
            Config_t_star_synthetise.Singleton = item.AssetObj as Config_t_star_synthetise;
        });
    }
}
