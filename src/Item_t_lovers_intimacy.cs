using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_lovers_intimacy
{
	public uint f_Index;
	public uint f_CardID;
	public string f_MaleItem;
	public string f_FemaleItem;

	[NonSerialized]
	uint[] m_maleItemIDs;
	public uint[] maleItemIDs
	{
		get
		{
			if (m_maleItemIDs == null)
			{
				m_maleItemIDs = ParseIDs(f_MaleItem);
			}
			return m_maleItemIDs;
		}
	}

	[NonSerialized]
	uint[] m_femaleItemIDs;
	public uint[] femaleItemIDs
	{
		get
		{
			if (m_femaleItemIDs == null)
			{
				m_femaleItemIDs = ParseIDs(f_FemaleItem);
			}
			return m_femaleItemIDs;
		}
	}

	static uint[] ParseIDs(string ids)
	{
		string[] parts = ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
		uint[] result = new uint[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			result[i] = uint.Parse(parts[i]);
		return result;
	}
}
