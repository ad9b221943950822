namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: turns the player's awakened clothes to a colour state; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RoomClothAwake : GameMsgBase
    {
        public byte m_nColorState;

        public GameMsg_C2S_RoomClothAwake() : base(GameMsgType.MSG_C2S_RoomClothAwake)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nColorState);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nColorState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RoomClothAwake();
        }
    }
}
