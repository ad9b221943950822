using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 家族头像框表
public class Config_t_family_head_frame : ScriptableObject
{
    public Item_t_family_head_frame[] Array;

    public uint GetFamilyHeadFrameName(uint kinship)
    {
        for (int i = Array.Length - 1; i >= 0; i--)
        {
            if (kinship >= Array[i].f_Total_Kinship)
            {
                return Array[i].f_Head_Frame;
            }
        }
        return 0;
    }

    public static Config_t_family_head_frame Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_family_head_frame.u");

        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_family_head_frame;
        });
    }
}
