namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_TeamInviteListRes : GameMsgBase
    {
        public List<BasePlayerInfo> m_listPlayers = new List<BasePlayerInfo>();
        public byte m_nType;

        public GameMsg_S2C_DanceParty_TeamInviteListRes() : base(GameMsgType.MSG_S2C_DanceParty_TeamInviteListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listPlayers.Count);
            foreach (BasePlayerInfo item in m_listPlayers)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutByte(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listPlayers.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                BasePlayerInfo item1 = new BasePlayerInfo();
                item1.doDecode(DataIn);
                m_listPlayers.Add(item1);
            }
            m_nType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_TeamInviteListRes();
        }
    }
}
