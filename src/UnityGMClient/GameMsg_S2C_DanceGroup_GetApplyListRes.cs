/*
 * Server-to-client message holding a ushort count followed by that many DanceGroupApplyInfo
 * records. Each record decodes itself from the same buffer.
 */
namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_GetApplyListRes : GameMsgBase
    {
        public List<DanceGroupApplyInfo> m_listInfo = new List<DanceGroupApplyInfo>();

        public GameMsg_S2C_DanceGroup_GetApplyListRes() : base(GameMsgType.MSG_S2C_DanceGroup_GetApplyListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort cnt = DataIn.GetUShort();
            // Each record must consume exactly its own bytes, because the next record starts
            // wherever the previous doDecode stopped. Records are appended, so a reused instance
            // would keep old entries.
            for (int i = 0; i < cnt; ++i)
            {
                DanceGroupApplyInfo info = new DanceGroupApplyInfo();
                info.doDecode(DataIn);
                m_listInfo.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_GetApplyListRes();
        }
    }
}
