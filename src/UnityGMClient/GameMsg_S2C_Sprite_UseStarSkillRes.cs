namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Sprite_UseStarSkillRes : GameMsgBase
    {
        public GameMsg_S2C_Sprite_UseStarSkillRes() : base(GameMsgType.MSG_S2S_Sprite_UseStarSkillRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_UseStarSkillRes();
        }
    }
}
