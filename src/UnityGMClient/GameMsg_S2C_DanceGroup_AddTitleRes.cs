/*
 * Server-to-client message decoded as a single uint result code into m_nMsgCode. It has no
 * doEncode override.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_AddTitleRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_AddTitleRes() : base(GameMsgType.MSG_S2C_DanceGroup_AddTitleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory typed as GameMsgBase, so a caller gets a fresh, empty instance to decode
        /// into.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_AddTitleRes();
        }
    }
}
