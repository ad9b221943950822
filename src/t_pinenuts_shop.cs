/*
 * Holds the pine-nuts shop settings loaded from an asset bundle; rows are reached only through
 * Array, since no id lookup is provided. Each row lazily turns its '|'-separated refresh price and
 * refresh way strings into uint lists, which are cached after the first read.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;
using UnityGMClient;

[Serializable]
public class Item_t_pinenuts_shop
{
	public uint f_UnlockLevel;
	public uint f_OpenTime;
	public uint f_CDTime;
    public uint f_PointTime;
    public uint f_Currency;
	public string f_RefreshPrice;
	[NonSerialized]
	private List<uint> m_FreshPrice;
	public List<uint> FreshPrice
	{
		get
		{
			if(m_FreshPrice == null)
            {
                m_FreshPrice = new List<uint>();
                // "10|20|50" gives [10, 20, 50]. Empty pieces are skipped, non-numeric or negative
                // pieces make uint.Parse throw, and a null string throws on Split.
                string[] splitString = f_RefreshPrice.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < splitString.Length; i++)
                {
                    m_FreshPrice.Add(uint.Parse(splitString[i]));
                }
            }
            return m_FreshPrice;
		}
	}
	public string f_RefreshWay;
	[NonSerialized]
	private List<uint> m_FreshType;
	public List<uint> FreshType
	{
		get
		{
			if (m_FreshType == null)
			{
				m_FreshType = new List<uint>();
				// Same format and rules as FreshPrice, read from f_RefreshWay.
				string[] splitString = f_RefreshWay.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < splitString.Length; i++)
				{
					m_FreshType.Add(uint.Parse(splitString[i]));
				}
			}
			return m_FreshType;
		}
	}
}

public class Config_t_pinenuts_shop : ScriptableObject
{	
	#region Public Methods
	public Item_t_pinenuts_shop[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_pinenuts_shop Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_pinenuts_shop.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_pinenuts_shop;
		});
	}
	#endregion //Public Static Methods
}
