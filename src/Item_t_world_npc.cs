using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_world_npc
{
	public uint f_NpcID;
	public uint f_SceneID;
	public string f_NpcName_old;
	public byte f_NpcSex;
	public string f_Npclist_Icon;
	public string f_Npclist_Desc_old;
	public string f_NpcDialogue_old;
	public string f_NpcFunction;

	public string f_NpcName
	{
		get { return Localization.Get(f_NpcName_old); }
	}

	public string f_Npclist_Desc
	{
		get { return Localization.Get(f_Npclist_Desc_old); }
	}

	public string f_NpcDialogue
	{
		get { return Localization.Get(f_NpcDialogue_old); }
	}
}
