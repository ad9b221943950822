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

        public uint CoupleID;
        public uint CoupleDayData;
        public uint RingID;
        public bool IsSingle
        {
            get { return CoupleID == 0; }
        }
    }
}
