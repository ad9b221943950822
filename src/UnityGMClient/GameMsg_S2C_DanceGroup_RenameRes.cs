/*
 * Server-to-client message whose whole payload is a uint result code read into m_nMsgCode.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_RenameRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_RenameRes() : base(GameMsgType.MSG_S2C_DanceGroup_RenameRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Factory producing a fresh instance typed as GameMsgBase for decoding.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_RenameRes();
        }
    }
}
