/*
 * Holds the performance-assist table loaded from an asset bundle and finds a row by role type with
 * a linear scan of Array. Singleton is assigned only when the load callback runs.
 */
using System;
using UnityEngine;
using ProtoBuf;
using Common;


public class Config_t_perform_assist : ScriptableObject
{	
	#region Public Methods
	public Item_t_perform_assist GetByRoleType(int roleType)
	{
		for (int i = 0; i < Array.Length; i++)
		{
			if (Array[i].f_RoleType == roleType)
			{
				return Array[i];
			}
		}
		// Null when no row has that role type; otherwise the first match is returned.
		return null;
	}
	public Item_t_perform_assist[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_perform_assist Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_perform_assist.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_perform_assist;
		});
	}
	#endregion //Public Static Methods
}
