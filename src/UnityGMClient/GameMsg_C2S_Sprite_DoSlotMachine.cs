namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: one pull of the spirit lottery.
    /// </summary>
    public class GameMsg_C2S_Sprite_DoSlotMachine : GameMsgBase
    {
        public GameMsg_C2S_Sprite_DoSlotMachine() : base(GameMsgType.MSG_C2S_Sprite_DoSlotMachine)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_DoSlotMachine();
        }
    }
}
