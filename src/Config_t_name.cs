using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Parts of the random role names.
/// </summary>
public class Config_t_name : ScriptableObject
{
    public Item_t_name[] Array;


    /// <summary>
    /// A name made of a random f_name1, f_name2 and f_name3, each taken from any row; empty
    /// parts are left out.
    /// </summary>
    public string GetRandomName()
    {
        if (Array == null || Array.Length == 0)
            return string.Empty;
        return Array[UnityEngine.Random.Range(0, Array.Length)].f_name1
            + Array[UnityEngine.Random.Range(0, Array.Length)].f_name2
            + Array[UnityEngine.Random.Range(0, Array.Length)].f_name3;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_name Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_name.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_name;
        });
    }
}
