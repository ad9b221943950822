namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyTravel : GameMsgBase
    {
        public uint m_nBabyID;
        public List<uint> m_listItem = new List<uint>();

        public GameMsg_C2S_BabyTravel() : base(GameMsgType.MSG_C2S_BabyTravel)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUShort((ushort)m_listItem.Count);
            foreach (uint item in m_listItem)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_listItem.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                m_listItem.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyTravel();
        }
    }
}
