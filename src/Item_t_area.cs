using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_area
{
	/// <summary>
	/// 区域号
	/// </summary>
	public byte f_AreaId;

	/// <summary>
	/// 区域名[旧]
	/// </summary>
	public string f_AreaName_old;

	/// <summary>
	/// Returns the localized area name. f_AreaId is a byte, so at most 256 areas.
	/// </summary>
	public string f_AreaName
	{
		get
		{
			return Localization.Get(f_AreaName_old);
		}
	}
}
