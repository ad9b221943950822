/*
 * Server-to-client message holding one uint result code. doEncode and doDecode both handle exactly
 * that field, so a message encoded here decodes back to the same value.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_ApplyRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_ApplyRes() : base(GameMsgType.MSG_S2C_DanceGroup_ApplyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a new instance on each call, so decoded values never carry over between
        /// messages.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_ApplyRes();
        }
    }
}
