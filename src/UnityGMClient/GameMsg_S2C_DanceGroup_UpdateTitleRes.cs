/*
 * Server-to-client message decoded as a single uint result code into m_nMsgCode. It has no encode
 * override.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_UpdateTitleRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_UpdateTitleRes() : base(GameMsgType.MSG_S2C_DanceGroup_UpdateTitleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory producing a new empty instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_UpdateTitleRes();
        }
    }
}
