namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: leaves the room the role is in; it has no fields.
    /// </summary>
    public class GameMsg_C2S_QuitRoom : GameMsgBase
    {
        public GameMsg_C2S_QuitRoom() : base(GameMsgType.MSG_C2S_QuitRoom)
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
            return new GameMsg_C2S_QuitRoom();
        }
    }
}
