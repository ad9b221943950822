namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: whether the player may still pray to the group's god today, and
    /// the members who have prayed; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_God_GetPrayInfoRes : GameMsgBase
    {
        public bool m_bCanPray;
        public List<uint> m_listPrayRoleID = new List<uint>();

        public GameMsg_S2C_God_GetPrayInfoRes() : base(GameMsgType.MSG_S2C_God_GetPrayInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCanPray);
            DataOut.PutUShort((ushort)m_listPrayRoleID.Count);
            foreach (uint roleID in m_listPrayRoleID)
            {
                DataOut.PutUInt(roleID);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bCanPray = DataIn.GetBool();
            m_listPrayRoleID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listPrayRoleID.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_GetPrayInfoRes();
        }
    }
}
