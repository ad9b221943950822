using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_spirit_hatch
{
	public uint f_HatchID;
	public uint f_HatchPoolID;
	public uint f_SpiritEgg;
	public ushort f_ProduceType;
	public string f_ProduceIDM;
	public string f_ProduceIDF;


	/// <summary>
	/// What hatching gives a male or a female player.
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
