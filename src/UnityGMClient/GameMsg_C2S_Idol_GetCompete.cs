namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the state of the idol compete and its playoff; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_GetCompete : GameMsgBase
    {
        public GameMsg_C2S_Idol_GetCompete() : base(GameMsgType.MSG_C2S_Idol_GetCompete)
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
            return new GameMsg_C2S_Idol_GetCompete();
        }
    }
}
