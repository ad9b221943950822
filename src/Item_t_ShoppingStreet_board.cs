using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_ShoppingStreet_board
{
	public uint f_ID;
}
