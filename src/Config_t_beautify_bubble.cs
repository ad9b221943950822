/*
 * Declares the serializable row for beautify bubbles and a ScriptableObject that keeps the rows in
 * Array and publishes the loaded asset through Singleton. Name and description read through
 * Localization.Get on every access.
 */
using UnityEngine;
using System;

[Serializable]
public class Item_t_beautify_bubble
{
    public uint f_Index;
    public string f_Name_old;
    public string f_Name { get { return Localization.Get(f_Name_old); } }
    public string f_Icon;
    public string f_Resource;
    public uint f_Order;
    public string f_Desc;
    public string f_Price;
    public string f_BgName;
    public string f_TopName;
    public string f_BubblePos;
    public uint f_BubbleType;
    public string f_GainPath;
    public string f_Description_old;
    public string f_Description { get { return Localization.Get(f_Description_old); } }

    /// <summary>
    /// Casts f_BubbleType straight to BeautifyButtlePosType, so the table's numbers must match the
    /// enum's values.
    /// </summary>
    public BeautifyButtlePosType m_BeautifyButtlePosType { get { return (BeautifyButtlePosType)f_BubbleType; } }

};

public class Config_t_beautify_bubble : ScriptableObject
{
    public Item_t_beautify_bubble[] Array = null;
    public static Config_t_beautify_bubble Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_beautify_bubble.u");
            // Singleton is set only in this callback and becomes null if the asset is not of this
            // type.
            item.Load(() =>
            {
                Config_t_beautify_bubble.Singleton = item.AssetObj as Config_t_beautify_bubble;
            });
        }
};
