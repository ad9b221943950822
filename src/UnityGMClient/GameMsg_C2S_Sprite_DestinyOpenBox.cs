namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: opens one of the angel's boxes.
    /// </summary>
    public class GameMsg_C2S_Sprite_DestinyOpenBox : GameMsgBase
    {
        public GameMsg_C2S_Sprite_DestinyOpenBox() : base(GameMsgType.MSG_C2S_Sprite_DestinyOpenBox)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_DestinyOpenBox();
        }
    }
}
