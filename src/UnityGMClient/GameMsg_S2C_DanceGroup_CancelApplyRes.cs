/*
 * Server-to-client message decoded as a single uint result code into m_nMsgCode. Nothing else is
 * read.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_CancelApplyRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_CancelApplyRes() : base(GameMsgType.MSG_S2C_DanceGroup_CancelApplyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory returning a new instance as GameMsgBase, so each decode starts from
        /// default values.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_CancelApplyRes();
        }
    }
}
