/*
 * Loads the marry-tree table asset from "data/t_marry_tree.u" and publishes it as Singleton once
 * loading completes; its rows sit in Array.
 */
using UnityEngine;
using Common;

public class Config_t_marry_tree : ScriptableObject
{
    public Item_t_marry_tree[] Array;

    public static Config_t_marry_tree Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_marry_tree.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_marry_tree;
        });
    }
}
