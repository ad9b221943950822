using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

/// <summary>
/// What can be caught in each fishing scene.
/// </summary>
public class Config_t_fishing_catch : ScriptableObject
{
    public Item_t_fishing_catch[] Array;


    /// <summary>
    /// Every row, in table order.
    /// </summary>
    public List<Item_t_fishing_catch> AllFishingCatch
    {
        get { return new List<Item_t_fishing_catch>(Array); }
    }

    /// <summary>
    /// The item IDs caught in a scene: f_Catch_Normal, and f_Extra_Catch_Activity too while the
    /// activity runs. Both are '|'-separated. An unknown scene gives an empty list.
    /// </summary>
    public List<uint> GetFishingCatchBySceneID(uint sceneID, bool isActivity)
    {
        List<uint> result = new List<uint>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_SceneID != sceneID)
                continue;
            AddIDs(result, Array[i].f_Catch_Normal);
            if (isActivity)
                AddIDs(result, Array[i].f_Extra_Catch_Activity);
        }
        return result;
    }

    static void AddIDs(List<uint> result, string ids)
    {
        if (string.IsNullOrEmpty(ids))
            return;
        foreach (string id in ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            result.Add(uint.Parse(id));
        }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_fishing_catch Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_fishing_catch.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_fishing_catch;
        });
    }
}
