using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_scene_pay
{
	public uint f_SceneID;
	public string f_SceneName_old;
	public byte f_PayType;
	public string f_AdmissionTickets;
	public byte f_Developing;

	public string f_SceneName
	{
		get { return Localization.Get(f_SceneName_old); }
	}


	/// <summary>
	/// True while the scene is still being made and can't be entered.
	/// </summary>
	public bool Developing
	{
		get { return f_Developing != 0; }
	}

	public uint SceneID
	{
		get { return f_SceneID; }
	}
}
