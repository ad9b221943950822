namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: take players off the friend list; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DeleteFriend : GameMsgBase
    {
        public List<uint> m_listRoleID = new List<uint>();

        public GameMsg_C2S_DeleteFriend() : base(GameMsgType.MSG_C2S_DeleteFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRoleID.Count);
            foreach (uint id in m_listRoleID)
            {
                DataOut.PutUInt(id);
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
            return new GameMsg_C2S_DeleteFriend();
        }
    }
}
