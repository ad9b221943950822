/*
 * Keeps newsflash entries keyed by id and attaches downloaded big and small textures to them. This
 * dictionary is not built from Array: entries enter only through AddConfig. AddTexture, the
 * Contains checks and GetConfig therefore need at least one AddConfig call first, since
 * m_configDic is null until then.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;
[Serializable]
public class Item_t_newsflash
{
/// <summary>
/// Filled at runtime by AddTexture rather than from table data.
/// </summary>
public Texture2D tex2D;
public Texture2D tex2DSmall;
	public uint f_NewsflashID;
	public string f_Label_old;
	public string f_Label { get { return Localization.Get(f_Label_old); } }
	public string f_AdvertisingPicture;
	public ushort f_Link;
	public uint f_ChooseID;
	public ushort f_SpiritType;
	public uint f_ActivityID;
	public ushort f_skip;
	public string f_Webpage;
	public string f_UpTime;
	public string f_DownTime;
	public string f_AdvertisingPicShow;
	public string f_AdvertisingText_old;
	public string f_AdvertisingText { get { return Localization.Get(f_AdvertisingText_old); } }
}

public class Config_t_newsflash : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint, Item_t_newsflash> m_configDic;
	public Dictionary<uint, Item_t_newsflash> configDic { get { return m_configDic; } }
	public void AddConfig(uint id, Item_t_newsflash item)
	{
		if(m_configDic == null)
		{
			m_configDic = new Dictionary<uint, Item_t_newsflash>();
		}
		// New ids are added and existing ones replaced, so the latest item for an id wins.
		if(!m_configDic.ContainsKey(id))
		{
			m_configDic.Add(id, item);
		}
		else
		{
			m_configDic[id] = item;
		}
	}
	public void AddTexture(uint id, bool isBigTex, Texture2D item)
	{
		// Ids that were never added are ignored. isBigTex selects tex2D over tex2DSmall.
		if(m_configDic.ContainsKey(id))
		{
			if(isBigTex)
			{
				m_configDic[id].tex2D = item;
			}
			else
			{
				m_configDic[id].tex2DSmall = item;
			}
		}
	}
	public bool ContainsBigTex(uint id)
	{
		// True only when the entry exists and its big texture has been set.
		return (m_configDic.ContainsKey(id) && m_configDic[id].tex2D != null);
	}
	public bool ContainsSmallTex(uint id)
	{
		return (m_configDic.ContainsKey(id) && m_configDic[id].tex2DSmall != null);
	}
	public Item_t_newsflash GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}
	public Item_t_newsflash[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_newsflash Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_newsflash.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_newsflash;
		});
	}
	#endregion //Public Static Methods
}
