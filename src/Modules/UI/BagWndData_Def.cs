/*
 * Holds shared display data for bag item widgets: sprite-name tables, a colour table, and helpers
 * that turn item lifetimes and currency codes into localized text or sprite names. Both time
 * helpers follow one pattern. They build a TimeSpan from whole seconds, pick the largest unit that
 * is at least one, floor it and append a localized unit suffix. Non-positive input means the item
 * never expires. The two currency lookups index a single four-entry table.
 */
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class BagWndData_Def
    {
        /// <summary>
        /// These tables are indexed by callers without bounds checks, so an index must stay below
        /// each array's length (5, 4 and 5 sprite names, and 5 colours).
        /// </summary>
        public static string[] SpriteName_ItemBG = new string[] { "ItemBG_0", "ItemBG_1", "ItemBG_2",
                                       "ItemBG_3", "ItemBG_4" }; 

        public static string[] SpriteName_ItemTxBG = new string[] {"new/TxBG_1", "new/TxBG_2" ,"new/TxBG_3", "new/TxBG_4" };

        public static string[] SpriteName_ModifyBG = new string[] {"new/modify_1", "new/modify_2" ,"new/modify_3","new/modify_4", "new/modify_5" };

        /// <summary>
        /// Five opaque colours; entries 0 and 2 are identical.
        /// </summary>
        public static Color[] Color_ItemCountEff = new Color[] { new Color(0.078431375f,0.53333336f,0.827451f,1),
                                                                 new Color(0.7372549f,0.4745098f,0.11764706f,1),
                                                                 new Color(0.078431375f,0.53333336f,0.827451f,1), 
                                                                 new Color(0.36862746f,0.39215687f,0.40784314f,1),
                                                                 new Color(1, 0, 0.6862745f ,1)
        };
        /// <summary>
        /// 获取项剩余时间字符串
        /// </summary>
        /// <param name="matureTimestamp"></param>
        /// <returns></returns>
        public static string GetStringOfLeftTime(int matureTimestamp,ref bool overdue)
        {
            // overdue is reset first, so it only ends true when the timestamp is at or before the
            // saved server time.
            overdue = false;
            string strExpirationTime = "";
            // A non-positive timestamp means the item never expires and reads as forever.
            if (matureTimestamp > 0)
            {
                // matureTimestamp is absolute, so remaining seconds come from the saved server
                // time; for example, 1000 minus 910 gives 90.
                int leftTime = matureTimestamp - CSingleton<ClientPlayer>.Singleton.SavedServerTime;
                if (leftTime<=0)
                {
                    overdue = true;
                    strExpirationTime = Localization.Get("ItemBag_HaveExpired");
                }
                else
                {
                    System.TimeSpan ts = new System.TimeSpan(0, 0, leftTime);
                    // ts.Days counts whole days, so this matches TotalDays >= 1. For example,
                    // 90000 seconds shows 1 plus the day suffix, and 5400 falls through to the
                    // hour branch and shows 1.
                    if (ts.Days >= 1)
                    {
                        strExpirationTime = System.Math.Floor(ts.TotalDays) + Localization.Get("ItemBag_Day");
                    }
                    else if (ts.TotalHours >= 1)
                    {
                        strExpirationTime = System.Math.Floor(ts.TotalHours) + Localization.Get("ItemBag_Hour");
                    }
                    else if (ts.TotalMinutes >= 1)
                    {
                        strExpirationTime = System.Math.Floor(ts.TotalMinutes) + Localization.Get("ItemBag_Minute");
                    }
                    else
                    {
                        // Anything under a minute, such as 30 seconds, is shown as 1 minute, so a
                        // live item never reads 0.
                        strExpirationTime = "1" + Localization.Get("ItemBag_Minute");
                    }
                }
            }
            else
            {
                strExpirationTime = Localization.Get("ItemBag_Forever");
            }
            return strExpirationTime;
        }
        /// <summary>
        /// 获取项有效字符串
        /// </summary>
        /// <param name="validTime"></param>
        /// <returns></returns>
        public static string GetStrValidTime(int validTime)
        {
            string strExpirationTime = "";

            // validTime is a duration in seconds rather than a timestamp, so it is never compared
            // with server time.
            if (validTime <= 0)
            {
                strExpirationTime = Localization.Get("ItemBag_Forever");
            }
            else
            {
                System.TimeSpan ts = new System.TimeSpan(0, 0, validTime);

                if (ts.Days >= 1)
                {
                    strExpirationTime = System.Math.Floor(ts.TotalDays) + Localization.Get("ItemBag_Day");
                }
                else if (ts.TotalHours >= 1)
                {
                    strExpirationTime = System.Math.Floor(ts.TotalHours) + Localization.Get("ItemBag_Hour");
                }
                else
                {
                    // There is no minute branch, so any duration under an hour, for example 1800
                    // seconds, shows as 1 minute.
                    strExpirationTime = "1" + Localization.Get("ItemBag_Minute");
                }
            }
            return strExpirationTime;
        }

        public static string[] SpriteName_CurrencyIcon = new string[] {"none", "new/gem", "new/pt", "new/gold" };

        public static string GetUICurrencySpriteName(ClientData.MallCurrencyType type)
        {
            // The enum is cast to byte and used unchecked, so a value of 4 or more throws
            // IndexOutOfRangeException.
            return SpriteName_CurrencyIcon[(byte)type];
        }

        public static string GetUICurrencySpriteName(ushort currencyType)
        {
            // Codes past the table fall back to index 1; 7 yields "new/gem", while 0 passes
            // through to "none".
            if (currencyType >= SpriteName_CurrencyIcon.Length)
            {
                currencyType = 1;
            }
            return SpriteName_CurrencyIcon[currencyType];
        }
    }
}
