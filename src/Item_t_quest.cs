/*
 * Describes one quest row: raw table fields plus accessors that localize text and turn reward
 * strings into RewardItemElem lists. The name and description go through Localization.Get on each
 * read, while the male and female reward lists are parsed once and cached.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;
using UnityGMClient;
[Serializable]
public class Item_t_quest
{
	public uint f_TaskId;
	public string f_TaskName_old;
	public string f_TaskName { get { return Localization.Get(f_TaskName_old); } }
	public string f_Describe_old;
	public string f_Describe { get { return Localization.Get(f_Describe_old); } }
	public string f_StoryDescription;
	public uint f_Story;
	public uint f_Event;
	public uint f_TaskIcon;
	public string f_FrontTask;
	public uint f_Value;
	public uint f_ItemID;
	public uint f_JumpPanel;
	public uint f_Evaluation;
	public uint f_Score;
	public uint f_Pattern;
	public uint f_Difficulty;
	public uint f_BPM;
	public uint f_PerfectNum;
	public uint f_ComboNum;
	public uint f_PeopleNum;
	public uint f_Ranking;
	public uint f_TaskLevel;
	public uint f_Quality;
	public string f_MaleReward;
	/// <summary>
	/// Cache marked NonSerialized; null means the rewards have not been parsed yet.
	/// </summary>
	[NonSerialized]
	private List<RewardItemElem> maleReward;
	public List<RewardItemElem> MaleReward
	{
		get
		{
			if (maleReward == null)
			{
				maleReward = new List<RewardItemElem>();
				// f_MaleReward holds '|'-separated entries of 'itemId,count,matune'; for example
				// "1001,2,0|1002,5,1" gives two elements. Each entry needs at least three numbers
				// or the indexing or Parse throws, and a null string throws on Split.
				foreach (string str in f_MaleReward.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] strs = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					RewardItemElem rewardItemElem = new RewardItemElem();
					rewardItemElem.m_nItemID = uint.Parse(strs[0]);
					rewardItemElem.m_nCount = uint.Parse(strs[1]);
					rewardItemElem.m_nMatune = Int32.Parse(strs[2]);
					maleReward.Add(rewardItemElem);
				}
			}
			return maleReward;
		}
	}
	public string f_FemaleReward;
	[NonSerialized]
	private List<RewardItemElem> femaleReward;
	public List<RewardItemElem> FemaleReward
	{
		get
		{
			if (femaleReward == null)
			{
				femaleReward = new List<RewardItemElem>();
				// Uses the same 'itemId,count,matune|...' format and failure cases as MaleReward.
				// The third value parses as a signed Int32, while the first two must be
				// non-negative.
				foreach (string str in f_FemaleReward.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] strs = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					RewardItemElem rewardItemElem = new RewardItemElem();
					rewardItemElem.m_nItemID = uint.Parse(strs[0]);
					rewardItemElem.m_nCount = uint.Parse(strs[1]);
					rewardItemElem.m_nMatune = Int32.Parse(strs[2]);
					femaleReward.Add(rewardItemElem);
				}
			}
			return femaleReward;
		}
	}
	public uint f_SceneType;
	public uint f_AutoReward;
	public uint f_UnlockLevel;
}
