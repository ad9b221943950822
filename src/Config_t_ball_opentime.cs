/*
 * Indexes ball open-time rows by f_Index and works out tomorrow's first open window from them.
 * GetNextDayOpenTime first looks for a special row (f_Type 1) whose coverage date is tomorrow. If
 * none matches, it falls back to the row keyed by tomorrow's day of week, then parses that row's
 * first start and end times onto tomorrow's date.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

public class Config_t_ball_opentime : ScriptableObject
{
    private Dictionary<uint, Item_t_ball_opentime> m_configDic = null;

    public Item_t_ball_opentime[] Array = null;


    public Dictionary<uint, Item_t_ball_opentime> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_ball_opentime>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_Index] = v;
                }
            }
            return m_configDic;
        }
    }
    public void GetNextDayOpenTime(out System.DateTime firstOpenTime, out System.DateTime firstEndime)
    {
        var currentDateTime = CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime;
        var nextDateTime = currentDateTime.AddDays(1);

        // Rows are scanned in dictionary order and the first special row dated tomorrow wins. A
        // coverage date that fails to parse stays at DateTime.MinValue and never matches.
        var specialOpenList = new List<Item_t_ball_opentime>(configDic.Values).FindAll(s => s.f_Type == 1);
        Item_t_ball_opentime openTime = null;
        for (int i = 0, length = specialOpenList.Count; i < length; i++)
        {
            DateTime coverageDate = DateTime.MinValue;
            DateTime.TryParse(specialOpenList[i].f_CoverageDate, out coverageDate);
            if (coverageDate.Year == nextDateTime.Year && coverageDate.DayOfYear == nextDateTime.DayOfYear)
            {
                openTime = specialOpenList[i];
                break;
            }
        }
        // Computes tomorrow's day of week as the dictionary key, wrapping Saturday (6) to Sunday
        // (0); for example, a Wednesday gives 4. The weekday rows must use f_Index 0 to 6, or the
        // lookup below throws KeyNotFoundException.
        var currentDayOfWeek = currentDateTime.DayOfWeek == DayOfWeek.Saturday ? DayOfWeek.Sunday : currentDateTime.DayOfWeek + 1;
        openTime = openTime == null ? configDic[(uint)currentDayOfWeek] : openTime;
        // Only the first '|' segment of f_OpenTime is used, split on ',' into start and end. For
        // example, "10:00,12:00|20:00,22:00" yields 10:00 to 12:00 on tomorrow's date.
        var openHourForCurrentDay = openTime.f_OpenTime.Split('|')[0].Split(',');
        var dateStr = nextDateTime.ToShortDateString();
        firstOpenTime = DateTime.Parse(dateStr + ' ' + openHourForCurrentDay[0]);
        firstEndime = DateTime.Parse(dateStr + ' ' + openHourForCurrentDay[1]);
    }

    public static Config_t_ball_opentime Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_ball_opentime.u");
            item.Load(() =>
            {
                Config_t_ball_opentime.Singleton = item.AssetObj as Config_t_ball_opentime;
            });
        }


};
