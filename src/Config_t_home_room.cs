/*
 * Serves the home room table, keyed by f_RoomID. GetRoom looks up one room, returning null if it
 * is missing. GetRooms lists every room except ID 0. Rows are indexed on first access, after Init
 * has loaded the asset.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_room : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_room> m_configDic = null;
    public Item_t_home_room[] Array;
    public Dictionary<uint, Item_t_home_room> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_room>();
                foreach (var i in Array)
                {
                    // Assigns by indexer, so if two rows share a room ID the later one replaces
                    // the earlier.
                    m_configDic[i.f_RoomID] = i;
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// 获取房间配置信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Item_t_home_room GetRoom(uint id)
    {
        if (!configDic.ContainsKey(id))
        {
            return null;
        }
        else
        {
            return configDic[id];
        }
    }

    /// <summary>
    /// 获取所有房间配置（舍去0）
    /// </summary>
    /// <returns></returns>
	public List<Item_t_home_room> GetRooms()
    {
        List<Item_t_home_room> roomLsit = new List<Item_t_home_room>();
        foreach (var i in configDic)
        {
            // Room ID 0 is left out. Rooms come back in the dictionary's enumeration order, not
            // sorted by ID.
            if (i.Value.f_RoomID != 0)
            { 
                roomLsit.Add(i.Value); 
            }
        }
        return roomLsit;
    }

    /// <summary>
    /// Null until the load callback started by Init has run.
    /// </summary>
    public static Config_t_home_room Singleton
    {
        get;
        private set;
    }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_home_room.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_room;
        });
    }
}
