/*
 * Describes star sign activity rows, indexed by f_StarSignID in Config_t_star_sign.
 * IsInUpProbabilityTime checks a timestamp against the row's coverage schedule. Before the first
 * check, InitUpProbabilityTimeData parses f_CoverageDate and f_OpenTimePeriod into non-serialized
 * arrays. The per-sex first-display ID lists are parsed from '|' strings on first read and cached,
 * and GetSameFirstDisplayList filters a caller's list down to the IDs in the matching sex's list.
 * The table becomes available through Singleton once the Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using iGUI;
using ClientData;
using XEvent;
using UnityGMClient.Network.Utility;

/// <summary>
/// 星座标
/// </summary>
[Serializable]
public class Item_t_star_sign
{
    /// <summary>
    /// These parsed caches are marked NonSerialized, so they are not stored in the asset and are
    /// rebuilt from the string fields at runtime.
    /// </summary>
    [NonSerialized]
    TimeSpan[] timeInterval;
    [NonSerialized]
    int[] timeDays;
    [NonSerialized]
    TimeSpan[] beginTime;
    [NonSerialized]
    TimeSpan[] endTime;
    /// <summary>
    /// 附体活动配置ID
    /// </summary>
    public uint f_StarSignID;
    /// <summary>
    /// 附体名称 旧的使用描述 替换为語言表
    /// </summary>
    public string f_StarSignName_old;
    /// <summary>
    /// 对应闯关活动界面boss模型轮播ID
    /// </summary>
    public uint f_BossID;
    /// <summary>
    /// 附体活动开启后是否开播提示（0：是；1：否）
    /// </summary>
    public uint f_ActivationID;
    /// <summary>
    /// 3.2.2前端根据此数值是否为0，0不会展示--闯关界面活动可参与时间内，是否播放视频
    /// </summary>
    public uint f_FrontID;
    /// <summary>
    /// 附体获取星位数
    /// </summary>
    public string f_StarsID;
    /// <summary>
    /// 角色id|性别（0：男，1：女）
    /// </summary>
    public string f_ChartTargetMaleID;
    /// <summary>
    /// 抽取次数|概率（万分比）
    /// </summary>
    public string f_ChartRandomTimesMale;
    /// <summary>
    /// 掉落道具类别
    /// </summary>
    public string f_ChartDropIDM;
    /// <summary>
    /// 出现提示|最低阶级
    /// </summary>
    public string f_DropNoticeM;
    /// <summary>
    /// 女角色id|性别（0：男，1：女）
    /// </summary>
    public string f_ChartTargetFemaleID;
    /// <summary>
    /// 女抽取次数|概率（万分比）
    /// </summary>
    public string f_ChartRandomTimesFemale;
    /// <summary>
    /// 女掉落道具类别
    /// </summary>
    public string f_ChartDropIDF;
    /// <summary>
    /// 该活动使用的资源名称
    /// </summary>
    public string f_ResourceName;
    /// <summary>
    /// 女出现提示|最低阶级
    /// </summary>
    public string f_DropNoticeF;
    /// <summary>
    /// 特选抽取次数
    /// </summary>
    public string f_LuckyDrawTimesMale;
    /// <summary>
    /// 可选取角色
    /// </summary>
    public string f_LuckyDrawRewardMaleID;
    /// <summary>
    /// 女特选抽取次数
    /// </summary>
    public string f_LuckyDrawTimesFemale;
    /// <summary>
    /// 女可选取角色（1|3）意味着只能选取2||3两个，第一个为自身
    /// </summary>
    public string f_LuckyDrawRewardFemaleID;
    /// <summary>
    /// 附体时间段
    /// </summary>
    public string f_OpenTimePeriod;
    /// <summary>
    /// 覆盖时间类型0 无覆盖  1.周 2.日期
    /// </summary>
    public ushort f_CoverageType;
    /// <summary>
    /// 详见附表时间段配置
    /// </summary>
    public string f_CoverageDate;
    /// <summary>
    /// 对应闯关活动换装id|概率（预留）
    /// </summary>
    public string f_ChangeMaleID;
    /// <summary>
    /// 对应活动女装id|概率（预留）
    /// </summary>
    public string f_ChangeFemaleID;
    /// <summary>
    /// 首轮展示物品
    /// </summary>
    public string f_FirstDisplayMaleID;
    /// <summary>
    /// 女首轮展示物品
    /// </summary>
    public string f_FirstDisplayFemaleID;

    /// <summary>
    /// Coverage type 0 always gives false. Type 1 requires today's weekday to be listed in
    /// f_CoverageDate, and type 2 requires nowTime to fall in the date range. Both types then
    /// require the time of day to fall in at least one begin-inclusive, end-exclusive window.
    /// Example: type 1 with f_CoverageDate "1|3" and f_OpenTimePeriod "12:00,14:00" gives true on
    /// Monday at 13:30 and false at exactly 14:00.
    /// </summary>
    public bool IsInUpProbabilityTime(int nowTime)
    {
        bool isIn = false;
        if (f_CoverageType != 0)
        {
            InitUpProbabilityTimeData();

            // The integer timestamp is turned into a DateTime, which supplies both the weekday and
            // the time-of-day parts used below.
            DateTime dt = CommonFunc.ConvertIntDateTime(nowTime);
            if (f_CoverageType == 1)
            {
                bool isToday = false;
                // DayOfWeek counts Sunday as 0 through Saturday as 6, so the weekday numbers in
                // f_CoverageDate must use that scale.
                int weekIndex = (int)dt.DayOfWeek;
                for (int i = 0; i < timeDays.Length; i++)
                {
                    if (timeDays[i] == weekIndex)
                    {
                        isToday = true;
                        break;
                    }
                }
                if (isToday)
                {
                    // The date part is dropped, so only hours, minutes and seconds are compared
                    // with the windows.
                    TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                    for (int i = 0; i < beginTime.Length; i++)
                    {
                        if (ts >= beginTime[i] && ts < endTime[i])
                        {
                            isIn = true;
                            break;
                        }
                    }
                }
            }
            else if (f_CoverageType == 2)
            {
                // For type 2, timeDays holds converted date timestamps in the same units as
                // nowTime. Only the first two entries are used, as an inclusive start and an
                // exclusive end, and any further entries are ignored.
                if (timeDays.Length >= 2)
                {
                    if (nowTime >= timeDays[0] && nowTime < timeDays[1])
                    {
                        TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                        for (int i = 0; i < beginTime.Length; i++)
                        {
                            if (ts >= beginTime[i] && ts < endTime[i])
                            {
                                isIn = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        return isIn;
    }

    /// <summary>
    /// Parsing runs only while beginTime is null or empty, so a row whose f_OpenTimePeriod yields
    /// no entries is parsed again on every check.
    /// </summary>
    void InitUpProbabilityTimeData()
    {
        if (beginTime == null || beginTime.Length == 0)
        {
            string[] d = f_CoverageDate.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (d.Length > 0)
            {
                timeDays = new int[d.Length];
                for (int i = 0; i < d.Length; i++)
                {
                    // The meaning of each f_CoverageDate entry depends on the type: a weekday
                    // number for type 1, or a date string converted to a timestamp for type 2.
                    // Entries for any other type stay 0.
                    if (f_CoverageType == 1)
                    {
                        timeDays[i] = int.Parse(d[i]);
                    }
                    else if (f_CoverageType == 2)
                    {
                        timeDays[i] = (int)CommonFunc.ConvertDateTimeInt(DateTime.Parse(d[i]));
                    }
                }
            }
            d = f_OpenTimePeriod.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (d.Length > 0)
            {
                beginTime = new TimeSpan[d.Length];
                endTime = new TimeSpan[d.Length];
                for (int i = 0; i < d.Length; i++)
                {
                    // Each period must have the form "begin,end", for example "12:00,14:00". An
                    // entry that does not split into exactly two parts keeps TimeSpan.Zero for
                    // both ends, and that empty window never matches.
                    string[] t = d[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 2)
                    {
                        beginTime[i] = TimeSpan.Parse(t[0]);
                        endTime[i] = TimeSpan.Parse(t[1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Null means the list has not been parsed yet. After the first read it holds the parsed list,
    /// which is empty when the source string is empty.
    /// </summary>
    [NonSerialized]
    private List<uint> firstDisplayMaleList = null;
    /// <summary>
    /// 常驻展示-男
    /// </summary>
    public List<uint> FirstDisplayMaleList
    {
        get
        {
            if (firstDisplayMaleList == null)
            {
                firstDisplayMaleList = new List<uint>();
                if (!string.IsNullOrEmpty( f_FirstDisplayMaleID))
                {
                    // Empty segments are dropped, so "5||7" gives [5, 7].
                    string[] s = f_FirstDisplayMaleID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    for(int i = 0;i<s.Length;i++)
                    {
                        firstDisplayMaleList.Add(uint.Parse(s[i]));
                    }
                }
            }
            return firstDisplayMaleList;
        }
    }

    [NonSerialized]
    private List<uint> firstDisplayFemaleList = null;
    /// <summary>
    /// 常驻展示-女
    /// </summary>
    public List<uint> FirstDisplayFemaleList
    {
        get
        {
            if (firstDisplayFemaleList == null)
            {
                firstDisplayFemaleList = new List<uint>();
                if (!string.IsNullOrEmpty(f_FirstDisplayFemaleID))
                {
                    string[] s = f_FirstDisplayFemaleID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < s.Length; i++)
                    {
                        firstDisplayFemaleList.Add(uint.Parse(s[i]));
                    }
                }
            }
            return firstDisplayFemaleList;
        }
    }
    /// <summary>
    /// 获取与装备是同一物品的常驻展示
    /// </summary>
    /// <param name="sex"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public List<uint> GetSameFirstDisplayList(byte sex,List<uint> list)
    {
        List<uint> sameList = new List<uint>();
        List<uint> resList = null;
        if ((MEC_SEX)sex == MEC_SEX.Male)
        {
            resList = FirstDisplayMaleList;
        }
        else
        {
            resList = FirstDisplayFemaleList;
        }
        // When the sex's list is empty, the input is not scanned and an empty list is returned.
        if(resList.Count>0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (resList.Contains(list[i]))
                {
                    sameList.Add(list[i]);
                }
            }
        }
        return sameList;
    }

    /// <summary>
    /// 附体名称
    /// </summary>
    public string f_StarSignName
    {
        // The _old field is a localization key, and the name is resolved through Localization on
        // every read.
        get { return Localization.Get(f_StarSignName_old); }
    }
}

public class Config_t_star_sign : ScriptableObject
{
    private Dictionary<uint, Item_t_star_sign> m_configDic = null;
    public Dictionary<uint, Item_t_star_sign> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_star_sign> { };
                foreach (Item_t_star_sign itemConfig in Array)
                {
                    // Rows are indexed by f_StarSignID on first access. With duplicate IDs, the
                    // last row in Array wins.
                    m_configDic[itemConfig.f_StarSignID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_star_sign GetConfig(uint key)
    {
        // An unknown star sign ID gives null.
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_star_sign[] Array;
    public static Config_t_star_sign Singleton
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
        var item = new NormalAssetItem("data/t_star_sign.u");
        item.Load(() =>
        {
            // The as cast leaves Singleton null if the asset is not a Config_t_star_sign.
            Config_t_star_sign.Singleton = item.AssetObj as Config_t_star_sign;
        });
    }
}
