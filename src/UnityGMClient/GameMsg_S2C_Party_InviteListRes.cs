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
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                PartyInviteInfo item1 = new PartyInviteInfo();
                item1.doDecode(DataIn);
                m_listInvite.Add(item1);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_InviteListRes();
        }
    }
}
