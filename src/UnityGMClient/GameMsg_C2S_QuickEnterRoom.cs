namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: enters any room of the lobby that has a place; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_QuickEnterRoom : GameMsgBase
    {
        public GameMsg_C2S_QuickEnterRoom() : base(GameMsgType.MSG_C2S_QuickEnterRoom)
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
            return new GameMsg_C2S_QuickEnterRoom();
        }
    }
}
