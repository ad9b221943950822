using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_shop_mystic
{
	public uint f_ShopID;
	public string f_ShopName_old;
	public uint f_Times;
	public uint f_OldPrice;
	public uint f_NewPrice;
	public string f_MaleItem;
	public string f_FemaleItem;

	public string f_ShopName
	{
		get { return Localization.Get(f_ShopName_old); }
	}


	/// <summary>
	/// The goods of the shop for each sex.
	/// </summary>
	public List<GameHelper.RewardItem> m_MaleItems
	{
		get { return GameHelper.ParseRewards(f_MaleItem); }
	}

	public List<GameHelper.RewardItem> m_FemaleItems
	{
		get { return GameHelper.ParseRewards(f_FemaleItem); }
	}
}
