/*
 * Declares serializable table rows for dress-up items, head frames and item exchanges, plus a
 * ScriptableObject that holds the item exchange rows. Init starts loading the bundled asset, and
 * the static Singleton is set only inside the load callback; until that callback runs it keeps its
 * earlier value, which is null at start. Exchange rows are kept only in Array, with no lookup by
 * ID.
 */
using System;
using UnityEngine;
using Common;

[Serializable]
public class Item_t_Dressup
{
	public uint f_ItemID;
	public uint f_FirstOrder;
	public uint f_Type;
	public string f_Resources;
	public string f_Effect;
	public uint f_Unlock;
	public uint f_Default;
}

/// <summary>
/// 头像框
/// </summary>
[Serializable]
public class Item_t_Headframe
{
	public uint f_HeadframeID;
	public uint f_FirstOrder;
}

[Serializable]
public class Item_t_ItemExchange
{
	public uint f_ItemID;
	public string f_Name_old;
	public uint f_HoldLimit;
	public string f_ExchangeItem;
    public string f_Name
    {
        // Looks up f_Name_old through Localization.Get on every read; the result is not cached.
        get { return Localization.Get(f_Name_old);}
    }
}

public class Config_t_ItemExchange : ScriptableObject
{
	public Item_t_ItemExchange[] Array;

	public static Config_t_ItemExchange Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_ItemExchange.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_ItemExchange;
        });
    }
}
