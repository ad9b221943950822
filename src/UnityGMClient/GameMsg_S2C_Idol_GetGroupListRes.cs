namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the page asked for and
    /// its groups.
    /// </summary>
    public class GameMsg_S2C_Idol_GetGroupListRes : GameMsgBase
    {
        public ushort m_nPage;
        public List<IdolGroupListInfo> m_listGroup = new List<IdolGroupListInfo>();

        public GameMsg_S2C_Idol_GetGroupListRes() : base(GameMsgType.MSG_S2C_Idol_GetGroupListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            DataOut.PutUShort((ushort)m_listGroup.Count);
            foreach (IdolGroupListInfo item in m_listGroup)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetUShort();
            m_listGroup.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                IdolGroupListInfo info = new IdolGroupListInfo();
                info.doDecode(DataIn);
                m_listGroup.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_GetGroupListRes();
        }
    }
}
