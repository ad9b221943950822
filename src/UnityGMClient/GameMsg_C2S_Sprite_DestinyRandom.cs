namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: one spin of the wheel of fortune.
    /// </summary>
    public class GameMsg_C2S_Sprite_DestinyRandom : GameMsgBase
    {
        public GameMsg_C2S_Sprite_DestinyRandom() : base(GameMsgType.MSG_C2S_Sprite_DestinyRandom)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_DestinyRandom();
        }
    }
}
