/*
 * Server-to-client message carrying one uint result code. It both encodes and decodes that field,
 * so the two sides share a four-byte layout.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_CreateRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_CreateRes() : base(GameMsgType.MSG_S2C_DanceGroup_CreateRes)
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
        /// Each call returns a new object, so a decoded code never lingers from an earlier message.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_CreateRes();
        }
    }
}
