using System;
using System.Collections.Generic;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_music
{
	public uint f_MusicId;
	public string f_Name_old;
	public string f_Singer_old;
	public string f_Singer_Pinyin;
	public string f_Resources;
	public string f_Icon;
	public string f_Time;
	public uint f_BPM;
	public byte f_Star1;
	public byte f_Star2;
	public byte f_Star3;
	public ushort f_IsNew;
	public byte f_Hide;
	public ushort f_Place;
	public uint f_Languages;
	public byte f_LoversMode;
	public string f_ModeLimit;
	public byte f_Death;
	public byte f_Original;
	public byte f_Camera;

	public string f_Name
	{
		get { return Localization.Get(f_Name_old); }
	}

	public string f_Singer
	{
		get { return Localization.Get(f_Singer_old); }
	}


	/// <summary>
	/// The star levels of the three difficulties, each once, in ascending order.
	/// </summary>
	public List<byte> GetMusicStars()
	{
		List<byte> stars = new List<byte>();
		foreach (byte star in new byte[] { f_Star1, f_Star2, f_Star3 })
		{
			if (star > 0 && !stars.Contains(star))
				stars.Add(star);
		}
		stars.Sort();
		return stars;
	}

	/// <summary>
	/// The shown name of f_Languages.
	/// </summary>
	public string GetStrLanguages()
	{
		return Localization.Get(((ClientData.MusicLanguage)f_Languages).ToString());
	}
}
