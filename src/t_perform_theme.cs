/*
 * Holds performance themes loaded from an asset bundle and finds one by id with a linear scan.
 * Each theme lazily parses f_AlbumList into album ids via GameHelper.ParseUIntArray.
 */
using System;
using UnityEngine;
using ProtoBuf;
using Common;
[Serializable]
public class Item_t_perform_theme
{
	public byte f_ThemeID;
	public string f_ThemeName_old;
    public string f_ThemeName { get { return Localization.Get(f_ThemeName_old); } }
    public byte f_ThemeStar;
	public string f_AlbumList;
	private uint[] albumIds;
	public uint[] AlbumIds
	{
		get
		{
			if (albumIds == null)
			{
				// Parsed on first read and reused afterwards.
				albumIds = GameHelper.ParseUIntArray(f_AlbumList);
			}
			return albumIds;
		}
	}
	public uint f_UnlockLevel;
}

public class Config_t_perform_theme : ScriptableObject
{	
	#region Public Methods
	public Item_t_perform_theme GetById(int themeId)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			// f_ThemeID is a byte, so any themeId outside 0 to 255 never matches and the call
			// returns null.
			if (Array[i].f_ThemeID == themeId)
			{
				return Array[i];
			}
		}
		return null;
	}
	public Item_t_perform_theme[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_perform_theme Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_perform_theme.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_perform_theme;
		});
	}
	#endregion //Public Static Methods
}
