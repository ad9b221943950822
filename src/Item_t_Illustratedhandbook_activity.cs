using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_Illustratedhandbook_activity
{
	public uint f_ID;
	public string f_ClothID;
	public string f_MaleReward;
	public string f_FemaleReward;


	/// <summary>
	/// The position of the activity in its table.
	/// </summary>
	public int Index
	{
		get { return System.Array.IndexOf(Config_t_Illustratedhandbook_activity.Singleton.Array, this); }
	}

	[NonSerialized]
	List<Item_t_Illustratedhandbook> m_clothConfigs;
	public List<Item_t_Illustratedhandbook> ClothConfigs
	{
		get
		{
			if (m_clothConfigs == null)
			{
				m_clothConfigs = ParseCloths(f_ClothID);
			}
			return m_clothConfigs;
		}
	}

	[NonSerialized]
	List<GameHelper.RewardItem> m_maleRewardList;
	public List<GameHelper.RewardItem> MaleRewardList
	{
		get
		{
			if (m_maleRewardList == null)
			{
				m_maleRewardList = GameHelper.ParseRewards(f_MaleReward);
			}
			return m_maleRewardList;
		}
	}

	[NonSerialized]
	List<GameHelper.RewardItem> m_feMaleRewardList;
	public List<GameHelper.RewardItem> FeMaleRewardList
	{
		get
		{
			if (m_feMaleRewardList == null)
			{
				m_feMaleRewardList = GameHelper.ParseRewards(f_FemaleReward);
			}
			return m_feMaleRewardList;
		}
	}

	/// <summary>
	/// The handbook suits of '|'-separated IDs; IDs that the handbook lacks are left out.
	/// </summary>
	static List<Item_t_Illustratedhandbook> ParseCloths(string ids)
	{
		List<Item_t_Illustratedhandbook> result = new List<Item_t_Illustratedhandbook>();
		foreach (string id in ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
		{
			Item_t_Illustratedhandbook config = Config_t_Illustratedhandbook.Singleton.GetConfig(uint.Parse(id));
			if (config != null)
				result.Add(config);
		}
		return result;
	}
}
