namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetHomePlayerListRes : GameMsgBase
    {
        public byte m_nType;
        public List<HomeFriendsInfo> m_listIdl = new List<HomeFriendsInfo>();

        public GameMsg_S2C_GetHomePlayerListRes() : base(GameMsgType.MSG_S2C_GetHomePlayerListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUShort((ushort)m_listIdl.Count);
            foreach (HomeFriendsInfo item in m_listIdl)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_listIdl.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                HomeFriendsInfo info = new HomeFriendsInfo();
                info.doDecode(DataIn);
                m_listIdl.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetHomePlayerListRes();
        }
    }
}
