/*
 * Indexes background music rows by f_MusicId and splits them into per-language dictionaries at the
 * same time. All four dictionaries are filled together the first time configDic is read, so the
 * language dictionaries stay empty until then. RandomMusic picks by array index instead of through
 * the dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;

public class Config_t_bgm : ScriptableObject
{
    //日文
    public Dictionary<uint, Item_t_bgm> m_JapanDict = new Dictionary<uint, Item_t_bgm>();
    //中文
    public Dictionary<uint, Item_t_bgm> m_ChineseDict = new Dictionary<uint, Item_t_bgm>();
    //英文
    public Dictionary<uint, Item_t_bgm> m_USADict = new Dictionary<uint, Item_t_bgm>();

    private Dictionary<uint, Item_t_bgm> m_configDic = null;

    public Item_t_bgm[] Array = null;

    public Dictionary<uint, Item_t_bgm> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_bgm>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_MusicId] = v;
                    // Language 1 goes to the Chinese dictionary, 2 to the Japanese one and 3 to
                    // the English one; other values appear only in configDic.
                    if (v.f_Languages == 1)
                    {
                        m_ChineseDict[v.f_MusicId] = v;
                    }
                    else if (v.f_Languages == 2)
                    {
                        m_JapanDict[v.f_MusicId] = v;
                    }
                    else if (v.f_Languages == 3)
                    {
                        m_USADict[v.f_MusicId] = v;
                    }

                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// 随机取得一首歌
    /// </summary>
    /// <returns></returns>
    public uint RandomMusic()
    {
        // Requests one random value from CommonFunc.GetRandomArray with bounds 0 and the last
        // index, and uses it to index Array. A null result gives music ID 0.
        int[] ret = CommonFunc.GetRandomArray(1, 0, Array.Length - 1);
        int index;
        if (ret == null)
            return 0;
        index = ret[0];
        {
            return Array[index].f_MusicId;
        }
    }
    /// <summary>
    /// 通过BGMID 取得BGM配置
    /// </summary>
    public Item_t_bgm GetConfigById(uint bgmId)
    {
        // Reading configDic here also triggers the language split if it has not happened yet.
        if (configDic.ContainsKey(bgmId) == true)
        {
            return configDic[bgmId];
        }
        return null;
    }


    public static Config_t_bgm Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_bgm.u");
            item.Load(() =>
            {
                Config_t_bgm.Singleton = item.AssetObj as Config_t_bgm;
            });
        }
};
