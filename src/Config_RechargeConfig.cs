/*
 * Declares the recharge table row, its ScriptableObject container and the first-recharge row type.
 * Config_t_Recharge.Init starts loading the bundled asset, and Singleton is assigned only in the
 * load callback, so reading it earlier gives its previous value (null at start). Rows stay in
 * Array; no keyed lookup is built here.
 */
using UnityEngine;
using Common;
using System;
using UnityEngine.Serialization;


[Serializable]
public class Item_t_Recharge
{
	public uint f_ID;
	public uint f_GsType;
	public uint f_PsType;
	public uint f_RechargeLv;
	public string f_CurrencyType;
	public uint f_RechargeMoney;
	public string f_ShowPrice_old;
	public uint f_RechargeDiamonds;
	public uint f_FirstRechargeExtraDiamonds;
	public uint f_dianka;
	public uint f_DailyRechargeExtraDiamonds;
	public uint f_IOSRechargeDailyRestriction;
	public uint realamount;
    public string f_ShowPrice
    {
        // Resolves f_ShowPrice_old through Localization.Get on each access, while the raw key
        // stays in the serialized field.
        get { return Localization.Get(f_ShowPrice_old);}
    }
}

public class Config_t_Recharge : ScriptableObject
{
	public Item_t_Recharge[] Array;

	public static Config_t_Recharge Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_Recharge.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_Recharge;
        });
    }
}

[Serializable]
public class Item_t_RechargeFirst
{
	public uint f_type;
	public string f_BackgroundPicture;
	public string f_MaleRewardItem;
	public string f_FeMaleRewardItem;
	public uint f_chargeID;
	public uint f_switch;
}
