namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: invite players into the player's room (InviteType); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_InvitePlayer : GameMsgBase
    {
        public byte m_nType;
        public List<uint> m_listRoleID = new List<uint>();

        public GameMsg_C2S_InvitePlayer() : base(GameMsgType.MSG_C2S_InvitePlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUShort((ushort)m_listRoleID.Count);
            foreach (uint id in m_listRoleID)
            {
                DataOut.PutUInt(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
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
            return new GameMsg_C2S_InvitePlayer();
        }
    }
}
