using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_language
{
	/// <summary>
	/// 改变id
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 文本描述[旧]
	/// </summary>
	public string f_Desc_old;

	/// <summary>
	/// Localizes the description key on each access.
	/// </summary>
	public string f_Desc
	{
		get
		{
			return Localization.Get(f_Desc_old);
		}
	}
}
