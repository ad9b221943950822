using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_seven_piece_puzzle
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 配方编号1
	/// </summary>
	public string f_Pos1;

	/// <summary>
	/// 配方编号2
	/// </summary>
	public string f_Pos2;

	/// <summary>
	/// 配方编号3
	/// </summary>
	public string f_Pos3;

	/// <summary>
	/// 配方编号4
	/// </summary>
	public string f_Pos4;

	/// <summary>
	/// 配方编号5
	/// </summary>
	public string f_Pos5;

	/// <summary>
	/// 配方编号6
	/// </summary>
	public string f_Pos6;

	/// <summary>
	/// 配方编号7
	/// </summary>
	public string f_Pos7;
}

/// <summary>
/// Holds the seven-piece puzzle rows, with one recipe string for each of seven positions.
/// </summary>
public class Config_t_baby_seven_piece_puzzle : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback runs.
	/// </summary>
	public static Config_t_baby_seven_piece_puzzle Singleton { get; private set; }

	public Item_t_baby_seven_piece_puzzle[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path matches the table asset.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_seven_piece_puzzle.u");
		item.Load(delegate
		{
			// The cast yields null on a type mismatch.
			Singleton = item.AssetObj as Config_t_baby_seven_piece_puzzle;
		});
	}
}
