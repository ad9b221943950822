namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_UpdateBabyCloth : GameMsgBase
    {
        public uint m_nBabyID;
        public List<long> m_listCloth = new List<long>();

        public GameMsg_C2S_UpdateBabyCloth() : base(GameMsgType.MSG_C2S_UpdateBabyCloth)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUShort((ushort)m_listCloth.Count);
            foreach (long item in m_listCloth)
            {
                DataOut.PutLong(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_listCloth.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long item = DataIn.GetLong();
                m_listCloth.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UpdateBabyCloth();
        }
    }
}
