using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activateflying
{
	/// <summary>
	/// 激活道具编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 道具名[旧]
	/// </summary>
	public string f_Name_old;

	/// <summary>
	/// 渠道号
	/// </summary>
	public ushort f_Type;

	/// <summary>
	/// 消耗货币
	/// </summary>
	public uint f_Consume;

	/// <summary>
	/// 消耗数量（-1代表随机消耗）
	/// </summary>
	public uint f_ConsumeNumber;

	/// <summary>
	/// f_Name_old is a key, and this getter localizes it on each access.
	/// </summary>
	public string f_Name
	{
		get
		{
			return Localization.Get(f_Name_old);
		}
	}
}
