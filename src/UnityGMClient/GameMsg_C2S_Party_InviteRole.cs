namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Party_InviteRole : GameMsgBase
    {
        public List<uint> m_listRoleID = new List<uint>();

        public GameMsg_C2S_Party_InviteRole() : base(GameMsgType.MSG_C2S_Party_InviteRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRoleID.Count);
            foreach (uint item in m_listRoleID)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRoleID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                m_listRoleID.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Party_InviteRole();
        }
    }
}
