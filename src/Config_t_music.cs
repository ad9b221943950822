using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Songs keyed by f_MusicId.
/// </summary>
public class Config_t_music : ScriptableObject
{
    private Dictionary<uint, Item_t_music> m_configDic;
    public Item_t_music[] Array;

    public Dictionary<uint, Item_t_music> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_music>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_MusicId] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_MusicId. Returns null when it is missing.
    /// </summary>
    public Item_t_music GetConfigById(uint id)
    {
        Item_t_music config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// The songs that have the star level on one of their three difficulties, by f_MusicId.
    /// </summary>
    public List<Item_t_music> GetDanceBallMusic(byte star)
    {
        List<Item_t_music> result = new List<Item_t_music>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].GetMusicStars().Contains(star))
                result.Add(Array[i]);
        }
        result.Sort((a, b) => a.f_MusicId.CompareTo(b.f_MusicId));
        return result;
    }

    /// <summary>
    /// The shown name of a difficulty level, 1 to 3.
    /// </summary>
    public string GetLevelString(int level)
    {
        switch (level)
        {
            case (int)ClientData.SongLevel.Easy: return Localization.Get("简单");
            case (int)ClientData.SongLevel.Normal: return Localization.Get("普通");
            default: return Localization.Get("困难");
        }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_music Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_music.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_music;
        });
    }
}
