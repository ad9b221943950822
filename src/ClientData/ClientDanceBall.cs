using System;
using System.Collections.Generic;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 舞会: when the dance ball is open, by the server's date and t_ball_opentime (a row for the
    /// date where one covers it, else the weekday's row; its f_OpenTime is "open,end|open,end..."),
    /// and the requests that enter it.
    /// </summary>
    public class ClientDanceBall : CSingleton<ClientDanceBall>, IClentDataProcesser
    {
        /// <summary>
        /// The seconds the ball room's countdown last showed.
        /// </summary>
        public float leftDanceBallTime;

        private Item_t_ball_opentime GetDayConfig(DateTime day)
        {
            foreach (Item_t_ball_opentime item in Config_t_ball_opentime.Singleton.configDic.Values)
            {
                DateTime date;
                if (item.f_Type == 1 && DateTime.TryParse(item.f_CoverageDate, out date) && date.Date == day.Date)
                {
                    return item;
                }
            }
            Item_t_ball_opentime weekday;
            Config_t_ball_opentime.Singleton.configDic.TryGetValue((uint)day.DayOfWeek, out weekday);
            return weekday;
        }

        /// <summary>
        /// The day's opening windows, in the order the row gives them.
        /// </summary>
        private List<KeyValuePair<DateTime, DateTime>> GetDayOpenTimes(DateTime day)
        {
            List<KeyValuePair<DateTime, DateTime>> times = new List<KeyValuePair<DateTime, DateTime>>();
            Item_t_ball_opentime config = GetDayConfig(day);
            if (config == null || string.IsNullOrEmpty(config.f_OpenTime))
            {
                return times;
            }
            foreach (string pair in config.f_OpenTime.Split('|'))
            {
                string[] hours = pair.Split(',');
                if (hours.Length >= 2)
                {
                    times.Add(new KeyValuePair<DateTime, DateTime>(day.Date + TimeSpan.Parse(hours[0]), day.Date + TimeSpan.Parse(hours[1])));
                }
            }
            return times;
        }

        public bool IsCurOpenTime
        {
            get
            {
                DateTime start, end;
                return GetOpenTime(false, out start, out end);
            }
        }

        /// <summary>
        /// The window open now (next false) or the next one to open (next true): a later window
        /// of today, else tomorrow's first. False when there is none.
        /// </summary>
        public bool GetOpenTime(bool next, out DateTime start, out DateTime end)
        {
            DateTime now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            foreach (KeyValuePair<DateTime, DateTime> time in GetDayOpenTimes(now))
            {
                if (next ? time.Key > now : time.Key <= now && now < time.Value)
                {
                    start = time.Key;
                    end = time.Value;
                    return true;
                }
            }
            if (next)
            {
                List<KeyValuePair<DateTime, DateTime>> tomorrow = GetDayOpenTimes(now.AddDays(1));
                if (tomorrow.Count > 0)
                {
                    start = tomorrow[0].Key;
                    end = tomorrow[0].Value;
                    return true;
                }
            }
            start = DateTime.MinValue;
            end = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// The whole seconds until the open window closes; 0 when the ball is closed.
        /// </summary>
        public int LeftOpenTime
        {
            get
            {
                DateTime start, end;
                if (!GetOpenTime(false, out start, out end))
                {
                    return 0;
                }
                return (int)(end - CSingleton<ClientPlayer>.Singleton.CurDtServerTime).TotalSeconds;
            }
        }

        /// <summary>
        /// Today's ball title.
        /// </summary>
        public string StrTitle
        {
            get
            {
                Item_t_ball_opentime config = GetDayConfig(CSingleton<ClientPlayer>.Singleton.CurDtServerTime);
                return config == null ? "" : config.f_BallTitle;
            }
        }

        public void SendMsgInfo()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_DanceParty_Info());
        }

        public void SendMsgEnterWait()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_DanceParty_EnterWait());
        }

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            leftDanceBallTime = 0;
        }

        public void Update()
        {
        }
    }
}
