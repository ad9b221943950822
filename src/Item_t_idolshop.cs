using System;
using UnityGMClient;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_idolshop
{
	public uint f_ExchangeID;
	public string f_ItemID;
	public string f_ItemName_old;
	public string f_MaterialItem;
	public byte f_Gender;
	public uint f_Limited_Times;
	public uint f_Limited_Times_PerDay;

	public string f_ItemName
	{
		get { return Localization.Get(f_ItemName_old); }
	}

	[NonSerialized]
	ClientData.ClientItemData m_rewardItemData;
	public ClientData.ClientItemData RewardItemData
	{
		get
		{
			if (m_rewardItemData == null)
			{
				m_rewardItemData = CreateItem(f_ItemID);
			}
			return m_rewardItemData;
		}
	}

	[NonSerialized]
	ClientData.ClientItemData m_materialData;
	public ClientData.ClientItemData MaterialData
	{
		get
		{
			if (m_materialData == null)
			{
				m_materialData = CreateItem(f_MaterialItem);
			}
			return m_materialData;
		}
	}

	/// <summary>
	/// True when the daily or the total limit is set and the exchanges recorded have reached it.
	/// </summary>
	public bool CantExcharge
	{
		get
		{
			IdolExchangeInfo ex = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientIdol>.Singleton.IdolExchangeInfo;
			if (ex == null)
				return false;
			byte type = (byte)f_ExchangeID;
			if (f_Limited_Times_PerDay > 0)
				return ex.m_mapDay.ContainsKey(type) && ex.m_mapDay[type] >= f_Limited_Times_PerDay;
			if (f_Limited_Times > 0)
				return ex.m_mapTotal.ContainsKey(type) && ex.m_mapTotal[type] >= f_Limited_Times;
			return false;
		}
	}

	static ClientData.ClientItemData CreateItem(string reward)
	{
		var item = GameHelper.ParseRewardItem(reward);
		return ClientData.ClientItemData.CreateItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
	}
}
