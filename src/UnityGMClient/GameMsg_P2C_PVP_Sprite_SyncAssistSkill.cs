namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_P2C_PVP_Sprite_SyncAssistSkill : GameMsgBase
    {
        public GameMsg_P2C_PVP_Sprite_SyncAssistSkill() : base(GameMsgType.MSG_P2C_PVP_Sprite_SyncAssistSkill)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_P2C_PVP_Sprite_SyncAssistSkill();
        }
    }
}
