using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间轨迹池: the track effects rooms leave behind walking roles, kept hidden by name for the
/// next step once used; leaving the rooms lets them go.
/// </summary>
public class RoomTrackPool
{
    private Dictionary<string, Stack<GameObject>> m_Pool = new Dictionary<string, Stack<GameObject>>();

    /// <summary>A kept effect of the name, shown, or null when none is kept.</summary>
    public GameObject Get(string name)
    {
        Stack<GameObject> free;
        if (m_Pool.TryGetValue(name, out free) && free.Count > 0)
        {
            GameObject go = free.Pop();
            go.SetActive(true);
            return go;
        }
        return null;
    }

    public void Put(GameObject track)
    {
        track.SetActive(false);
        Stack<GameObject> free;
        if (!m_Pool.TryGetValue(track.name, out free))
        {
            free = new Stack<GameObject>();
            m_Pool[track.name] = free;
        }
        free.Push(track);
    }

    /// <summary>Outside the rooms nothing walks, so the kept effects go.</summary>
    public void ClearPoolByRoomCheck()
    {
        if (Room.RoomBase.IsInRoom)
        {
            return;
        }
        foreach (Stack<GameObject> free in m_Pool.Values)
        {
            foreach (GameObject go in free)
            {
                Object.Destroy(go);
            }
        }
        m_Pool.Clear();
    }
}
