using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_idolroad_level
{
	public uint f_LevelID;
	public string f_LevelName_old;
	public string f_Level_Res;
	public string f_EventID_List;

	public string f_LevelName
	{
		get { return Localization.Get(f_LevelName_old); }
	}

	[NonSerialized]
	List<uint> m_eventIDList;
	public List<uint> EventIDList
	{
		get
		{
			if (m_eventIDList == null)
			{
				m_eventIDList = ParseIDs(f_EventID_List);
			}
			return m_eventIDList;
		}
	}

	/// <summary>
	/// The events of EventIDList that the event table has, in that order.
	/// </summary>
	public List<Item_t_idolroad_event> EventList
	{
		get
		{
			List<Item_t_idolroad_event> result = new List<Item_t_idolroad_event>();
			for (int i = 0; i < EventIDList.Count; i++)
			{
				Item_t_idolroad_event config = Config_t_idolroad_event.Singleton.GetItemById(EventIDList[i]);
				if (config != null)
					result.Add(config);
			}
			return result;
		}
	}

	public uint FirstEventID
	{
		get { return EventIDList.Count > 0 ? EventIDList[0] : 0; }
	}

	public uint LastEventID
	{
		get { return EventIDList.Count > 0 ? EventIDList[EventIDList.Count - 1] : 0; }
	}

	static List<uint> ParseIDs(string ids)
	{
		List<uint> result = new List<uint>();
		foreach (string id in ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			result.Add(uint.Parse(id));
		return result;
	}
}
