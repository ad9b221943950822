namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: pays for one more try at the ordeal dance.
    /// </summary>
    public class GameMsg_C2S_Sprite_DoTest : GameMsgBase
    {
        public GameMsg_C2S_Sprite_DoTest() : base(GameMsgType.MSG_C2S_Sprite_DoTest)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_DoTest();
        }
    }
}
