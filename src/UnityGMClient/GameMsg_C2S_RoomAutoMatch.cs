namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: starts (or stops) looking for an opponent for the room; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RoomAutoMatch : GameMsgBase
    {
        public bool m_bStart;

        public GameMsg_C2S_RoomAutoMatch() : base(GameMsgType.MSG_C2S_RoomAutoMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bStart);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bStart = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RoomAutoMatch();
        }
    }
}
