using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_idolroad_event
{
	public uint f_EventID;
	public string f_Event_Name_old;
	public string f_Event_Desc_old;
	public string f_EventRes;
	public byte f_Event_Type;
	public uint f_MusicID;
	public uint f_Hours;
	public uint f_PeopleNum;
	public uint f_IdolLevel_Ave;
	public uint f_SpecialDrop;
	public string f_Reward;
	public string f_FirstReward;
	public byte f_Pattern;
	public byte f_Difficulty;
	public uint f_Scores;

	public string f_Event_Name
	{
		get { return Localization.Get(f_Event_Name_old); }
	}

	public string f_Event_Desc
	{
		get { return Localization.Get(f_Event_Desc_old); }
	}

	[NonSerialized]
	List<GameHelper.RewardItem> m_rewardList;
	public List<GameHelper.RewardItem> RewardList
	{
		get
		{
			if (m_rewardList == null)
			{
				m_rewardList = GameHelper.ParseRewards(f_Reward);
			}
			return m_rewardList;
		}
	}

	[NonSerialized]
	List<GameHelper.RewardItem> m_firstRewardList;
	public List<GameHelper.RewardItem> FirstRewardList
	{
		get
		{
			if (m_firstRewardList == null)
			{
				m_firstRewardList = GameHelper.ParseRewards(f_FirstReward);
			}
			return m_firstRewardList;
		}
	}
}
