using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

public class Config_t_facebook : ScriptableObject
{
    public Item_t_facebook GetConfig(uint key)
    {
        int index;
        var list =Array;
        for (index = 0; index < list.Length; ++index)
        {
            if (list[index].f_Index == key)
            {
                return list[index];
            }
        }
        return null;
    }
    public Item_t_facebook[] Array;

    public static Config_t_facebook Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_facebook.u");

        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_facebook;
        });
    }
}
