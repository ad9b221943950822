/*
 * Server-to-client message holding a uint result code followed by a uint role ID. doEncode and
 * doDecode handle both fields in the same order.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_ReplyApplyRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRemoveRoleId;

        public GameMsg_S2C_DanceGroup_ReplyApplyRes() : base(GameMsgType.MSG_S2C_DanceGroup_ReplyApplyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRemoveRoleId);
            return true;
        }

        /// <summary>
        /// Both fields are uints, so a reordering would not fail; it would silently swap the code
        /// and the role ID.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRemoveRoleId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_ReplyApplyRes();
        }
    }
}
