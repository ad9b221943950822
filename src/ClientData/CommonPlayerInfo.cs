using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// What the profile screens show of any player, the own role or another: who it is, how it
    /// looks, and its photo wall (slots numbered from 1; the VIP level unlocks them).
    /// </summary>
    public class CommonPlayerInfo
    {
        public uint RoleID;
        public uint SereverID;
        public Sex_Type RoleSex;
        public byte ModelID;
        public ushort Level;
        public ushort VipLevel;
        public ushort HeadFrame;
        public List<ClientItemData> Equip = new List<ClientItemData>();
        public ClientSpiritData LeadingSpirit;

        public string Signature = "";
        public byte Mood;
        public uint Popularity;
        public uint Wealth;

        // The MD5 of the picture in each photo slot.
        private Dictionary<uint, string> m_Photos = new Dictionary<uint, string>();

        public uint PhotoItemCount
        {
            get
            {
                Item_t_vip config = Config_t_vip.Singleton.GetConfig(VipLevel);
                return config != null ? config.f_PhotoNum : 0;
            }
        }

        public bool HasPhoto(uint index)
        {
            string md5;
            return m_Photos.TryGetValue(index, out md5) && !string.IsNullOrEmpty(md5);
        }

        public void SetPhotoValue(uint index, string md5)
        {
            m_Photos[index] = md5;
        }

        public void DeletePhoto(uint index)
        {
            m_Photos.Remove(index);
        }
    }
}
