namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: ends the spirit catching game the role is in; it carries no fields.
    /// </summary>
    public class GameMsg_C2S_Sprite_EndCatching : GameMsgBase
    {
        public GameMsg_C2S_Sprite_EndCatching() : base(GameMsgType.MSG_C2S_Sprite_EndCatching)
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
            return new GameMsg_C2S_Sprite_EndCatching();
        }
    }
}
