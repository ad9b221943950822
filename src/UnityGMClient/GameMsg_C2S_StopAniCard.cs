namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: ends the action card the player plays; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_StopAniCard : GameMsgBase
    {
        public GameMsg_C2S_StopAniCard() : base(GameMsgType.MSG_C2S_StopAniCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_StopAniCard();
        }
    }
}
