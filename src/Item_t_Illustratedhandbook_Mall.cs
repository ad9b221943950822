using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_Illustratedhandbook_Mall
{
	public uint f_ExchangeID;
	public uint f_Type1;
	public byte f_Gender;
	public string f_ItemID;
	public string f_ItemName_old;
	public string f_MaterialItem;

	public string f_ItemName
	{
		get { return Localization.Get(f_ItemName_old); }
	}

	[NonSerialized]
	string[] m_itemIdArray;
	public string[] ItemIdArray
	{
		get
		{
			if (m_itemIdArray == null)
			{
				m_itemIdArray = f_ItemID.Split(',');
			}
			return m_itemIdArray;
		}
	}

	[NonSerialized]
	string[] m_materialItemArray;
	public string[] MaterialItemArray
	{
		get
		{
			if (m_materialItemArray == null)
			{
				m_materialItemArray = f_MaterialItem.Split(',');
			}
			return m_materialItemArray;
		}
	}
}
