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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BasePlayerInfo info = new BasePlayerInfo();
                info.doDecode(DataIn);
                m_listPlayers.Add(info);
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
