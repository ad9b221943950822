using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_Illustratedhandbook
{
	public uint f_IllustratedHandbookID;
	public uint f_Type;
	public uint f_ItemLevel;
	public string f_MaleName_old;
	public string f_FemaleName_old;
	public string f_MaleComposeID;
	public string f_FemaleComposeID;
	public string f_MaleReward;
	public string f_FemaleReward;
	public uint f_Pre;
	public uint f_Next;
	public string f_OperationAttr;
	public string f_SpiritClassFication;
	public uint f_Constellation;
	public string f_StarSuitReward;
	public string f_ProvenanceDescription_old;

	public string f_MaleName
	{
		get { return Localization.Get(f_MaleName_old); }
	}

	public string f_FemaleName
	{
		get { return Localization.Get(f_FemaleName_old); }
	}

	public string f_ProvenanceDescription
	{
		get { return Localization.Get(f_ProvenanceDescription_old); }
	}

	[NonSerialized]
	List<uint> m_maleComposeIDList;
	public List<uint> MaleComposeIDList
	{
		get
		{
			if (m_maleComposeIDList == null)
			{
				m_maleComposeIDList = ParseIDs(f_MaleComposeID);
			}
			return m_maleComposeIDList;
		}
	}

	[NonSerialized]
	List<uint> m_feMaleComposeIDList;
	public List<uint> FeMaleComposeIDList
	{
		get
		{
			if (m_feMaleComposeIDList == null)
			{
				m_feMaleComposeIDList = ParseIDs(f_FemaleComposeID);
			}
			return m_feMaleComposeIDList;
		}
	}

	[NonSerialized]
	List<ClientData.ClientItemData> m_maleComposeList;
	public List<ClientData.ClientItemData> MaleComposeList
	{
		get
		{
			if (m_maleComposeList == null)
			{
				m_maleComposeList = CreateItems(f_MaleComposeID);
			}
			return m_maleComposeList;
		}
	}

	[NonSerialized]
	List<ClientData.ClientItemData> m_feMaleComposeList;
	public List<ClientData.ClientItemData> FeMaleComposeList
	{
		get
		{
			if (m_feMaleComposeList == null)
			{
				m_feMaleComposeList = CreateItems(f_FemaleComposeID);
			}
			return m_feMaleComposeList;
		}
	}

	[NonSerialized]
	List<int> m_operationAttrList;
	/// <summary>
	/// The garment's abilities (EQUIPMENTOperationAttr values) from '|'-separated f_OperationAttr.
	/// </summary>
	public List<int> OperationAttrList
	{
		get
		{
			if (m_operationAttrList == null)
			{
				m_operationAttrList = new List<int>();
				foreach (uint attr in ParseIDs(f_OperationAttr))
					m_operationAttrList.Add((int)attr);
			}
			return m_operationAttrList;
		}
	}

	[NonSerialized]
	List<uint> m_spilitClassFicationList;
	public List<uint> SpilitClassFicationList
	{
		get
		{
			if (m_spilitClassFicationList == null)
			{
				m_spilitClassFicationList = ParseIDs(f_SpiritClassFication);
			}
			return m_spilitClassFicationList;
		}
	}

	[NonSerialized]
	List<GameHelper.RewardItem> m_starSuitRewardList;
	public List<GameHelper.RewardItem> StarSuitRewardList
	{
		get
		{
			if (m_starSuitRewardList == null)
			{
				m_starSuitRewardList = GameHelper.ParseRewards(f_StarSuitReward);
			}
			return m_starSuitRewardList;
		}
	}

	/// <summary>
	/// The count of the reward given for the male suit.
	/// </summary>
	public string MaleReward
	{
		get { return f_MaleReward; }
	}

	public string FeMaleReward
	{
		get { return f_FemaleReward; }
	}

	/// <summary>
	/// The items of '|'-separated "id,count" entries.
	/// </summary>
	static List<ClientData.ClientItemData> CreateItems(string ids)
	{
		List<ClientData.ClientItemData> result = new List<ClientData.ClientItemData>();
		foreach (GameHelper.RewardItem item in GameHelper.ParseRewards(ids))
			result.Add(ClientData.ClientItemData.CreateItem(item.ItemID, (uint)item.ItemCount));
		return result;
	}

	/// <summary>
	/// The item IDs of '|'-separated "id" or "id,count" entries.
	/// </summary>
	static List<uint> ParseIDs(string ids)
	{
		List<uint> result = new List<uint>();
		foreach (GameHelper.RewardItem item in GameHelper.ParseRewards(ids))
			result.Add(item.ItemID);
		return result;
	}
}
