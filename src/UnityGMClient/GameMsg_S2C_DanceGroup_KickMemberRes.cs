/*
 * Server-to-client message decoded as one uint result code into m_nMsgCode, with no other fields.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_KickMemberRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_KickMemberRes() : base(GameMsgType.MSG_S2C_DanceGroup_KickMemberRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory returning a new instance typed as GameMsgBase, ready for doDecode.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_KickMemberRes();
        }
    }
}
