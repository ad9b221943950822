/*
 * Server-to-client message holding a ushort count and that many DanceGroupListInfo records, the
 * same record type used by GetListRes.
 */
namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_GetSelfApplyListRes : GameMsgBase
    {
        public List<DanceGroupListInfo> m_listInfo = new List<DanceGroupListInfo>();

        public GameMsg_S2C_DanceGroup_GetSelfApplyListRes() : base(GameMsgType.MSG_S2C_DanceGroup_GetSelfApplyListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort cnt = DataIn.GetUShort();
            // Records decode one after another from the shared buffer. They are appended to
            // m_listInfo, so a fresh instance from CreateMsg starts empty, and a count of 0 yields
            // an empty list.
            for (int i = 0; i < cnt; ++i)
            {
                DanceGroupListInfo info = new DanceGroupListInfo();
                info.doDecode(DataIn);
                m_listInfo.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_GetSelfApplyListRes();
        }
    }
}
