/*
 * Server-to-client message holding a uint result code, a bool, and a ushort-counted list of uint
 * role IDs. The fields are read in exactly that order.
 */
namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_BatchReplyApplyRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public bool m_bAllow;
        public List<uint> m_listRemoveRole = new List<uint>();

        public GameMsg_S2C_DanceGroup_BatchReplyApplyRes() : base(GameMsgType.MSG_S2C_DanceGroup_BatchReplyApplyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_bAllow = DataIn.GetBool();
            ushort cnt = DataIn.GetUShort();
            // Entries are appended rather than replacing earlier ones, so decoding should start
            // from a fresh instance such as CreateMsg returns. A count of 0 leaves the list empty.
            for (int i = 0; i < cnt; ++i)
            {
                m_listRemoveRole.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_BatchReplyApplyRes();
        }
    }
}
