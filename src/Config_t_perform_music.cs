/*
 * Holds the performance music table loaded from an asset bundle and returns an album's tracks in
 * order by scanning Array.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;


public class Config_t_perform_music : ScriptableObject
{	
	#region Public Methods
	public List<Item_t_perform_music> GetMusicsByAlbum(int albumId)
	{
		List<Item_t_perform_music> musicList = new List<Item_t_perform_music>();
		for (int i = 0; i < Array.Length; i++)
		{
			if (Array[i].f_AlbumID == albumId)
			{
				musicList.Add(Array[i]);
			}
		}
		// Sorts ascending by f_MusicIndex: indexes 3, 1, 2 come back as 1, 2, 3. An album with no
		// rows gives an empty list, never null.
		musicList.Sort((Item_t_perform_music a, Item_t_perform_music b) => {return a.f_MusicIndex - b.f_MusicIndex;});
		return musicList;
	}
	public Item_t_perform_music[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_perform_music Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_perform_music.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_perform_music;
		});
	}
	#endregion //Public Static Methods
}
