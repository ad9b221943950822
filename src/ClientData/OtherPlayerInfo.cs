using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// Another player's profile as the server sends it when asked (ClientPlayer keeps the ones it
    /// got, by role id).
    /// </summary>
    public class OtherPlayerInfo
    {
        public int PhotoItemCount = RoleInfoData.PhotoCount;

        public uint RoleID;
        public uint SereverID;
        public string Name = "";
        public Sex_Type RoleSex;
        public byte ModelID;
        public ushort Level;
        public ushort VipLevel;
        public bool IsHideVIP;
        public bool IsOnline;
        public ushort HeadFrame;
        public List<ClientItemData> Equip = new List<ClientItemData>();
        public ClientSpiritData LeadingSpirit;

        public string BirthDay = "";
        public string CityName = "";
        public string Signature = "";
        public uint Mood;
        public uint Popularity;
        public uint Wealth;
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
