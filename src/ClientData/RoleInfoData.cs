using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The own role's state: who it is, its level and currencies, its looks and its profile.
    /// ClientPlayer fills it from the server's role info and keeps it current from the updates.
    /// </summary>
    public class RoleInfoData
    {
        /// <summary>
        /// The photo slots of the profile, each the MD5 of the picture in it (empty when none).
        /// </summary>
        public const int PhotoCount = 6;

        public uint RoleID;
        public uint SereverID;
        public string RoleName = "";
        public Sex_Type RoleSex;
        public byte ModelID;
        public ushort Level;
        public uint Exp;
        public ushort VipLevel;
        public CVIPUpdateInfo VIPInfo = new CVIPUpdateInfo();

        public uint GoldCount;
        public uint PtCount;
        public uint GemCount;
        public uint HomeCoinCount;
        public uint Apt;

        public ushort HeadFrame;
        public uint NameColorItemID;
        public List<ClientItemData> Equip = new List<ClientItemData>();
        public ClientSpiritData LeadingSpirit;

        public string Birthday = "";
        public string City = "";
        public string Signature = "";
        public uint Mood;
        public uint Popularity;
        public uint Wealth;
        public string[] Photos = new string[PhotoCount];

        public void SetPhotoValue(int index, string md5)
        {
            if (index >= 0 && index < Photos.Length)
            {
                Photos[index] = md5;
            }
        }

        public void DeletePhoto(int index)
        {
            SetPhotoValue(index, "");
        }
    }
}
