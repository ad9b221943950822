namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateBabyClothRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nBabyID;
        public List<long> m_listClothes = new List<long>();
        public List<uint> m_listClothTypes = new List<uint>();

        public GameMsg_S2C_UpdateBabyClothRes() : base(GameMsgType.MSG_S2C_UpdateBabyClothRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUShort((ushort)m_listClothes.Count);
            foreach (long item in m_listClothes)
            {
                DataOut.PutLong(item);
            }
            DataOut.PutUShort((ushort)m_listClothTypes.Count);
            foreach (uint item in m_listClothTypes)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nBabyID = DataIn.GetUInt();
            m_listClothes.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                long item3 = DataIn.GetLong();
                m_listClothes.Add(item3);
            }
            m_listClothTypes.Clear();
            ushort cnt5 = DataIn.GetUShort();
            for (int i5 = 0; i5 < cnt5; ++i5)
            {
                uint item5 = DataIn.GetUInt();
                m_listClothTypes.Add(item5);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBabyClothRes();
        }
    }
}
