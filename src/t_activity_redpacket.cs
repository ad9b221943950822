using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_redpacket
{
	/// <summary>
	/// 红包id
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 充值编号
	/// </summary>
	public uint f_RechargeID;

	/// <summary>
	/// 红包名字[旧]
	/// </summary>
	public string f_PacketName_old;

	/// <summary>
	/// 红包总钻石数
	/// </summary>
	public uint f_PacketDiamond;

	/// <summary>
	/// 红包个数
	/// </summary>
	public uint f_PacketCount;

	/// <summary>
	/// 每个红包平均钻石数（现显示）
	/// </summary>
	public uint f_MinDiamond;

	/// <summary>
	/// Returns the localized red packet name.
	/// </summary>
	public string f_PacketName
	{
		get
		{
			return Localization.Get(f_PacketName_old);
		}
	}
}

/// <summary>
/// Holds the red packet rows. f_MinDiamond is the average per packet, for example 1000 total over
/// 10 packets shows 100.
/// </summary>
public class Config_t_activity_redpacket : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until loaded.
	/// </summary>
	public static Config_t_activity_redpacket Singleton { get; private set; }

	public Item_t_activity_redpacket[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path follows the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_activity_redpacket.u");
		item.Load(delegate
		{
			// The cast yields null if the asset is another type.
			Singleton = item.AssetObj as Config_t_activity_redpacket;
		});
	}
}
