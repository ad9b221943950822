/*
 * Server-to-client message whose body is one uint result code, read into m_nMsgCode by doDecode.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_UpdateAnnouncementRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_UpdateAnnouncementRes() : base(GameMsgType.MSG_S2C_DanceGroup_UpdateAnnouncementRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Factory returning a fresh instance typed as GameMsgBase, ready to be decoded into.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_UpdateAnnouncementRes();
        }
    }
}
