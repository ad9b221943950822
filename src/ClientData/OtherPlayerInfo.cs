using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// Another player's profile as the server sends it when asked (ClientPlayer keeps the ones it
    /// got, by role id).
    /// </summary>
    public class OtherPlayerInfo : CommonPlayerInfo
    {
        public string Name = "";
        public bool IsHideVIP;
        public bool IsOnline;

        public string BirthDay = "";
        public string CityName = "";
        public uint Theme;
        public uint Background;
        public List<uint> BadgeList = new List<uint>();
        public Dictionary<EBeautifySetting, ushort> beautifyDic = new Dictionary<EBeautifySetting, ushort>();
        public List<string> photoData = new List<string>();

        public uint DanceGroupID;
        public string DanceGroupName = "";
        /// <summary>The gifts the player has been given, by kind.</summary>
        public CRolePresentInfo PresentInfo;
        /// <summary>Where the player is now, as the server names it; empty when unknown.</summary>
        public string Position = "";
        /// <summary>The player as lists of players show it, with the colour of its name.</summary>
        public BasePlayerInfo BaseInfo = new BasePlayerInfo();
        /// <summary>The player's achievements, as the server keeps them.</summary>
        public List<AchievementInfo> ListAchievement = new List<AchievementInfo>();

        public uint CoupleID;
        public uint CoupleDayData;
        public uint RingID;
        public bool IsSingle
        {
            get { return CoupleID == 0; }
        }

        /// <summary>
        /// Where the player is; canTrace tells whether that place is known.
        /// </summary>
        public string GetPositionString(out bool canTrace)
        {
            canTrace = !string.IsNullOrEmpty(Position);
            return Position;
        }
    }
}
