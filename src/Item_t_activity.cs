using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity
{
	public uint f_ActivityID;
	public string f_Name_old;
	public string f_Detail_old;
	public string f_StartTime;
	public string f_EndTime;

	public string f_Name
	{
		get { return Localization.Get(f_Name_old); }
	}

	public string f_Detail
	{
		get { return Localization.Get(f_Detail_old); }
	}


	/// <summary>
	/// f_EndTime as a date.
	/// </summary>
	public DateTime EndTime
	{
		get { return DateTime.Parse(f_EndTime, System.Globalization.CultureInfo.InvariantCulture); }
	}

	/// <summary>
	/// Whether the activity runs at this time: from f_StartTime up to f_EndTime.
	/// </summary>
	public bool IsOpen(DateTime time)
	{
		return DateTime.Parse(f_StartTime, System.Globalization.CultureInfo.InvariantCulture) <= time && time < EndTime;
	}
}
