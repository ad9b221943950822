using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_world_npc_function
{
	public uint f_Index;
	public string f_Name_old;
	public string f_Icon;

	public string f_Name
	{
		get { return Localization.Get(f_Name_old); }
	}
}
