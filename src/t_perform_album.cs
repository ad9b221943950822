/*
 * Holds performance albums loaded from an asset bundle and finds one by id with a linear scan.
 * Each album parses its reward conditions lazily through GameHelper.ParseIntArray and keeps the
 * result.
 */
using System;
using UnityEngine;
using ProtoBuf;
using Common;
[Serializable]
public class Item_t_perform_album
{
	public uint f_AlbumID;
	public uint f_FrontAlbum;
	public string f_AlbumName_old;
	public string f_AlbumName { get { return Localization.Get(f_AlbumName_old); } }
	public string f_AlbumCover;
	[NonSerialized]
	private int[] rewardConditions;
	public int[] RewardConditions
	{
		get
		{
			if (rewardConditions == null)
			{
				// Parsed on first read and reused afterwards.
				rewardConditions = GameHelper.ParseIntArray(f_RewardConditions);
			}
			return rewardConditions;
		}
	}
	public string f_RewardConditions;
	public string f_RewardMale;
	public string f_RewardFemale;
}

public class Config_t_perform_album : ScriptableObject
{	
	#region Public Methods
	public Item_t_perform_album GetById(int albumId)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			// The uint f_AlbumID is compared with an int argument, so a negative albumId never
			// matches. The first matching album is returned, and null when nothing matches.
			if (Array[i].f_AlbumID == albumId)
			{
				return Array[i];
			}
		}
		return null;
	}
	public Item_t_perform_album[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_perform_album Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_perform_album.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_perform_album;
		});
	}
	#endregion //Public Static Methods
}
