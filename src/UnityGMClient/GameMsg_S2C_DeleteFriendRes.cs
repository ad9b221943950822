namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to friends taken off (m_nMsgCode 0: done); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DeleteFriendRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<uint> m_listRoleID = new List<uint>();

        public GameMsg_S2C_DeleteFriendRes() : base(GameMsgType.MSG_S2C_DeleteFriendRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listRoleID.Count);
            foreach (uint id in m_listRoleID)
            {
                DataOut.PutUInt(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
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
            return new GameMsg_S2C_DeleteFriendRes();
        }
    }
}
