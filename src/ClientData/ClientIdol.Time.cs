using System;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The idol compete's times by the server's clock: the time left in the compete's stage and
    /// the week the throne's champion holds it.
    /// </summary>
    public partial class ClientIdol
    {
        /// <summary>The seconds until the compete's current stage ends (t_teambattle_time).</summary>
        public float remainTime
        {
            get
            {
                uint remainSecond;
                Config_t_teambattle_time.Singleton.GetCompeteType(CSingleton<ClientPlayer>.Singleton.CurDtServerTime, out remainSecond);
                return remainSecond;
            }
        }

        /// <summary>This week, Monday to Sunday, by the server's date.</summary>
        public string GetCurrWeekSeequallyonRange()
        {
            DateTime now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            DateTime monday = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            return string.Format("{0:yyyy.MM.dd}-{1:yyyy.MM.dd}", monday, monday.AddDays(6));
        }
    }
}
