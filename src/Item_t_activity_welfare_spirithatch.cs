/*
 * Describes one spirit hatch welfare row whose male and female rewards are stored as strings. Each
 * reward is turned into a RewardItemElem on first read and then cached.
 */
using System;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

[Serializable]
public class Item_t_activity_welfare_spirithatch
{
    public uint f_Index = 0;

    public uint f_HatchPoolID;

    public uint f_HatchNum;

    public ushort f_RewardType;

    /// <summary>
    /// 男性幸运精灵蛋
    /// </summary>
    public string f_RewardMale;

    /// <summary>
    /// 女性幸运精灵蛋
    /// </summary>
    public string f_RewardFemale;

    /// <summary>
    /// Kept out of serialization, so the cache starts empty after loading and is rebuilt from
    /// f_RewardMale.
    /// </summary>
    [NonSerialized]
    private RewardItemElem m_rewardMale;
    public RewardItemElem RewardMale
    {
        get
        {
            // Built once; editing f_RewardMale after the first read does not update the cached
            // reward.
            if (m_rewardMale == null)
            {
                m_rewardMale = new RewardItemElem(f_RewardMale);
            }
            return m_rewardMale;
        }
    }

    [NonSerialized]
    private RewardItemElem m_rewardFemale;
    public RewardItemElem RewardFemale
    {
        get
        {
            if (m_rewardFemale == null)
            {
                m_rewardFemale = new RewardItemElem(f_RewardFemale);
            }
            return m_rewardFemale;
        }
    }
}
