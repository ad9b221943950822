using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_spirit_magic
{
	public uint f_MagicID;
	public byte f_ProduceType;
	public string f_ProduceIDM;
	public string f_ProduceIDF;


	/// <summary>
	/// What the magic array gives a male or a female player.
	/// </summary>
	public GameHelper.RewardItem ProduceItem_M
	{
		get { return GameHelper.ParseReward(f_ProduceIDM); }
	}

	public GameHelper.RewardItem ProduceItem_F
	{
		get { return GameHelper.ParseReward(f_ProduceIDF); }
	}
}
