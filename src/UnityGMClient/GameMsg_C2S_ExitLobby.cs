namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: leaves the lobby; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ExitLobby : GameMsgBase
    {
        public GameMsg_C2S_ExitLobby() : base(GameMsgType.MSG_C2S_ExitLobby)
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
            return new GameMsg_C2S_ExitLobby();
        }
    }
}
