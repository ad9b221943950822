using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_gift
{
	public uint f_ItemID;
	public byte f_Type;
	public byte f_LimitType;
	public string f_LimitValue;
	public string f_RewardMaleItem;
	public string f_RewardFemaleItem;
	public string f_DropMaleID;
	public string f_DropFemaleID;
	public string f_PreviewIDM;
	public string f_PreviewIDF;
	public string f_FirstDisplayMaleID;
	public string f_FirstDisplayFemaleID;
	public string f_Records;
	public uint f_UpProbabilityStart;
	public uint f_UpProbabilityEnd;

	[NonSerialized]
	List<uint> m_dropMaleIds;
	public List<uint> DropMaleIds
	{
		get
		{
			if (m_dropMaleIds == null)
			{
				m_dropMaleIds = ParseIDs(f_DropMaleID);
			}
			return m_dropMaleIds;
		}
	}

	[NonSerialized]
	List<uint> m_dropFemaleId;
	public List<uint> DropFemaleId
	{
		get
		{
			if (m_dropFemaleId == null)
			{
				m_dropFemaleId = ParseIDs(f_DropFemaleID);
			}
			return m_dropFemaleId;
		}
	}

	[NonSerialized]
	List<uint> m_firstDisplayMaleList;
	public List<uint> FirstDisplayMaleList
	{
		get
		{
			if (m_firstDisplayMaleList == null)
			{
				m_firstDisplayMaleList = ParseIDs(f_FirstDisplayMaleID);
			}
			return m_firstDisplayMaleList;
		}
	}

	[NonSerialized]
	List<uint> m_firstDisplayFemaleList;
	public List<uint> FirstDisplayFemaleList
	{
		get
		{
			if (m_firstDisplayFemaleList == null)
			{
				m_firstDisplayFemaleList = ParseIDs(f_FirstDisplayFemaleID);
			}
			return m_firstDisplayFemaleList;
		}
	}

	/// <summary>
	/// The time after which a pack of f_LimitType 6 opens, written in f_LimitValue.
	/// </summary>
	public DateTime LimitOpenTime
	{
		get { return DateTime.Parse(f_LimitValue, System.Globalization.CultureInfo.InvariantCulture); }
	}

	/// <summary>
	/// True while the raised drop rate runs: f_UpProbabilityStart &lt;= serverTime &lt; f_UpProbabilityEnd.
	/// </summary>
	public bool IsInUpProbabilityTime(long serverTime)
	{
		return serverTime >= f_UpProbabilityStart && serverTime < f_UpProbabilityEnd;
	}

	/// <summary>
	/// The rewards that are in the first display list of the sex (0 male), in reward order.
	/// </summary>
	public List<uint> GetSameFirstDisplayList(byte sex, List<uint> rewards)
	{
		List<uint> display = sex == (byte)ClientData.Sex_Type.Boy ? FirstDisplayMaleList : FirstDisplayFemaleList;
		return rewards.FindAll(id => display.Contains(id));
	}

	static List<uint> ParseIDs(string ids)
	{
		List<uint> result = new List<uint>();
		if (!string.IsNullOrEmpty(ids))
		{
			foreach (string id in ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
				result.Add(uint.Parse(id));
		}
		return result;
	}
}
