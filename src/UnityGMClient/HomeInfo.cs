namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A courtyard: its owner, who may visit it (EHomeVisit), the pets kept there by kind, the
    /// pets and spirits on show by place, and the orders bought this week. Its fields travel in the order declared.
    /// </summary>
    public class HomeInfo
    {
        public uint m_nRoleID;
        public string m_strName = "";
        public ushort m_nLev;
        public uint m_nHeadFrame;
        public byte m_nVisit;
        public Dictionary<byte, HomePetInfo> m_mapPet = new Dictionary<byte, HomePetInfo>();
        public Dictionary<byte, uint> m_mapShowPetType = new Dictionary<byte, uint>();
        public Dictionary<byte, uint> m_mapShowSpriteType = new Dictionary<byte, uint>();
        public uint m_nWeekBuyOrders;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutUShort(m_nLev);
            DataOut.PutUInt(m_nHeadFrame);
            DataOut.PutByte(m_nVisit);
            DataOut.PutUShort((ushort)m_mapPet.Count);
            foreach (HomePetInfo pet in m_mapPet.Values)
            {
                pet.doEncode(DataOut);
            }
            PutShowMap(DataOut, m_mapShowPetType);
            PutShowMap(DataOut, m_mapShowSpriteType);
            DataOut.PutUInt(m_nWeekBuyOrders);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nLev = DataIn.GetUShort();
            m_nHeadFrame = DataIn.GetUInt();
            m_nVisit = DataIn.GetByte();
            m_mapPet.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                HomePetInfo pet = new HomePetInfo();
                pet.doDecode(DataIn);
                m_mapPet[pet.m_nTypeID] = pet;
            }
            GetShowMap(DataIn, m_mapShowPetType);
            GetShowMap(DataIn, m_mapShowSpriteType);
            m_nWeekBuyOrders = DataIn.GetUInt();
            return true;
        }

        private static void PutShowMap(NetWriteBuffer DataOut, Dictionary<byte, uint> map)
        {
            DataOut.PutUShort((ushort)map.Count);
            foreach (KeyValuePair<byte, uint> item in map)
            {
                DataOut.PutByte(item.Key);
                DataOut.PutUInt(item.Value);
            }
        }

        private static void GetShowMap(NetReadBuffer DataIn, Dictionary<byte, uint> map)
        {
            map.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte pos = DataIn.GetByte();
                map[pos] = DataIn.GetUInt();
            }
        }
    }
}
