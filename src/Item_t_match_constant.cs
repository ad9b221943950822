using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_match_constant
{
	public uint f_Index;
	public uint f_Daily_Turnover_Times;
}
