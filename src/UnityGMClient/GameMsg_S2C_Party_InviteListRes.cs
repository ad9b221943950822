namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_InviteListRes : GameMsgBase
    {
        public List<PartyInviteInfo> m_listInvite = new List<PartyInviteInfo>();

        public GameMsg_S2C_Party_InviteListRes() : base(GameMsgType.MSG_S2C_Party_InviteListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listInvite.Count);
            foreach (PartyInviteInfo item in m_listInvite)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listInvite.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PartyInviteInfo info = new PartyInviteInfo();
                info.doDecode(DataIn);
                m_listInvite.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_InviteListRes();
        }
    }
}
