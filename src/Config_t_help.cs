/*
 * Holds help pages keyed by HelpType and fills each row's derived image list, text list and page
 * count. ConfigDict creates its dictionary once, but it re-splits every row on each read.
 * Singleton is set in the asset load callback that Init starts.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class Config_t_help : ScriptableObject
{
    private Dictionary<HelpType, Item_t_help> configDict;

    public Item_t_help[] Array;

    public Dictionary<HelpType, Item_t_help> ConfigDict
    {
        get
        {
            if (configDict == null)
            {
                configDict = new Dictionary<HelpType, Item_t_help>();
            }

            // Runs on every read, so the rows are re-split and the localized text is fetched again
            // each time.
            foreach (var item in Array)
            {
                // The function id is cast through int to get the enum key, and a later row with
                // the same key replaces an earlier one.
                HelpType key = (HelpType)(int)item.f_functionID;
                item.ImageArray = item.f_Thepicture.Split('|');
                item.TextArray = item.f_text.Split('|');
                // Three images fit on a page. Example: 7 images give 7/3 = 2.33, rounded up to 3
                // pages. An empty picture string still splits into one element, so it counts as 1
                // page.
                item.PageCount = Mathf.CeilToInt((float)item.ImageArray.Length / 3);
                configDict[key] = item;
            }

            return configDict;
        }
    }

    public Item_t_help GetItemByType(HelpType helpType)
    {
        // Reads ConfigDict twice, which runs the rebuild loop twice. It returns null for an
        // unknown type.
        if (ConfigDict.ContainsKey(helpType))
        {
            return ConfigDict[helpType];
        }
        else
        {
            return null;
        }
    }

    #region 加载
    public static Config_t_help Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_help.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_help;
        });
    }
    #endregion
}

[System.Serializable]
public class Item_t_help
{
    public uint f_functionID;

    public string f_Name;

    public string f_Thepicture;

    public string f_text_old;

    /// <summary>
    /// Filled by the ConfigDict getter from f_Thepicture. The next two fields are filled there too.
    /// </summary>
    public string[] ImageArray;

    public string[] TextArray;

    public int PageCount;

    /// <summary>
    /// Localizes f_text_old on every read.
    /// </summary>
    public string f_text
    {
        get 
        {
            return Localization.Get(f_text_old);
        }
    }
}
