namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player's family members (m_nMsgCode 0: found); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFamilyInfoRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRoleID;
        public List<FamilyMemberInfo> m_listMember = new List<FamilyMemberInfo>();

        public GameMsg_S2C_GetFamilyInfoRes() : base(GameMsgType.MSG_S2C_GetFamilyInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort((ushort)m_listMember.Count);
            foreach (FamilyMemberInfo item in m_listMember)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_listMember.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                FamilyMemberInfo item = new FamilyMemberInfo();
                item.doDecode(DataIn);
                m_listMember.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFamilyInfoRes();
        }
    }
}
