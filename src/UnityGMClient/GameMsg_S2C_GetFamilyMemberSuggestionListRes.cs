namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFamilyMemberSuggestionListRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<BasePlayerInfo> m_listMemberInfo = new List<BasePlayerInfo>();

        public GameMsg_S2C_GetFamilyMemberSuggestionListRes() : base(GameMsgType.MSG_S2C_GetFamilyMemberSuggestionListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listMemberInfo.Count);
            foreach (BasePlayerInfo item in m_listMemberInfo)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listMemberInfo.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BasePlayerInfo info = new BasePlayerInfo();
                info.doDecode(DataIn);
                m_listMemberInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFamilyMemberSuggestionListRes();
        }
    }
}
