using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_spirit
{
	public uint f_SpiritID;
	public string f_SpiritName_old;
	public string f_SpiritResources;
	public uint f_Group;
	public uint f_SpiritChipID;
	public uint f_SpiritCatchID;
	public uint f_SpiritCatchDropID;
	public uint f_SpiritShowItem;
	public byte f_SpiritStar;
	public uint f_PortabilitySkills;
	public uint f_GainSkill;
	public uint f_MagicCritChance;
	public uint f_MagicReduceTimes;
	public string f_BelongType;
	public float f_SpiritModeHeight;

	public string f_SpiritName
	{
		get { return Localization.Get(f_SpiritName_old); }
	}
}
