namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_HomeOrderHelp : GameMsgBase
    {
        public long m_nOrderID;
        public uint m_nRoleID;
        public List<uint> m_listHelper = new List<uint>();

        public GameMsg_C2S_HomeOrderHelp() : base(GameMsgType.MSG_C2S_HomeOrderHelp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nOrderID);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort((ushort)m_listHelper.Count);
            foreach (uint item in m_listHelper)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOrderID = DataIn.GetLong();
            m_nRoleID = DataIn.GetUInt();
            m_listHelper.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                m_listHelper.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_HomeOrderHelp();
        }
    }
}
