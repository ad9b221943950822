namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyGame : GameMsgBase
    {
        public byte m_nGameID;

        public GameMsg_C2S_BabyGame() : base(GameMsgType.MSG_C2S_BabyGame)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGameID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGameID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyGame();
        }
    }
}
