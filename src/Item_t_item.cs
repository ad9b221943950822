using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_item
{
	public uint f_ItemID;
	public string f_Name_old;
	public string f_NameColor;
	public string f_Description_old;
	public string f_IconName;
	public byte f_Type1;
	public byte f_Type2;
	public byte f_SexNeed;
	public ushort f_MaxStackCount;
	public uint f_FirstOrder;
	public byte f_LabelType;
	public byte f_LightEffect;
	public ushort f_EffectOfItemFrame;
	public ushort f_AssignmentType;
	public uint f_Assignment;
	public string f_Gene;
	public string f_Link;
	public string f_GainPath;
	public string f_BestBefore;
	public byte f_Decompose;
	public string f_DecomposeProductID;

	public string f_Name
	{
		get { return Localization.Get(f_Name_old); }
	}

	public string f_Description
	{
		get { return Localization.Get(f_Description_old); }
	}


	/// <summary>
	/// True for a footprint (track) item.
	/// </summary>
	public bool IsTrack
	{
		get { return Config_t_footprint.Singleton != null && Config_t_footprint.Singleton.GetConfig(f_ItemID) != null; }
	}
}
