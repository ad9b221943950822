namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: invites the roles into the player's dance team; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_TeamInvite : GameMsgBase
    {
        public List<uint> m_listRoleID = new List<uint>();

        public GameMsg_C2S_DanceParty_TeamInvite() : base(GameMsgType.MSG_C2S_DanceParty_TeamInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRoleID.Count);
            foreach (uint roleID in m_listRoleID)
            {
                DataOut.PutUInt(roleID);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRoleID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listRoleID.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_TeamInvite();
        }
    }
}
