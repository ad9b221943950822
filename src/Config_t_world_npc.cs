/*
 * Holds world NPC rows keyed by f_NpcID and offers lookup by ID or by scene. The dictionary is
 * built from Array on the first read of configDic, and both lookups go through it. Singleton is
 * set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_world_npc : ScriptableObject
{
	private Dictionary<uint, Item_t_world_npc> m_configDic = null;
	public Dictionary<uint, Item_t_world_npc> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_world_npc>();
				foreach (Item_t_world_npc item in Array)
				{
					// Add throws ArgumentException on a repeated f_NpcID, so each NPC ID must
					// appear once.
					m_configDic.Add(item.f_NpcID, item);
				}
			}
			return m_configDic;
		}
	}
	public Item_t_world_npc[] Array;

	public Item_t_world_npc GetWorldNpc(uint npcId)
	{
		if (!configDic.ContainsKey(npcId))
		{
			return null;
		}
		return configDic[npcId];
	}

	/// <summary>
	/// Scans every row on each call and returns a new list in dictionary enumeration order; a scene
	/// with no NPCs yields an empty list, never null.
	/// </summary>
	public List<Item_t_world_npc> GetWorldNpcListByScene(uint sceneId)
	{
		List<Item_t_world_npc> list = new List<Item_t_world_npc>();
		foreach (var npc in configDic)
		{
			if (npc.Value.f_SceneID == sceneId)
			{
				list.Add(npc.Value);
			}
		}

		return list;
	}

	public static Config_t_world_npc Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_world_npc.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_world_npc;
        });
    }
}
