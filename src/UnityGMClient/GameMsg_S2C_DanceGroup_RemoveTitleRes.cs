/*
 * Server-to-client message decoded as a single uint result code into m_nMsgCode. It has no
 * encoder.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_RemoveTitleRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_RemoveTitleRes() : base(GameMsgType.MSG_S2C_DanceGroup_RemoveTitleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory returning a new, empty instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_RemoveTitleRes();
        }
    }
}
