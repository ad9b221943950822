namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: takes the reward that the carried spirit's skill has gathered.
    /// </summary>
    public class GameMsg_C2S_Sprite_GetCarrySkillReward : GameMsgBase
    {
        public GameMsg_C2S_Sprite_GetCarrySkillReward() : base(GameMsgType.MSG_C2S_Sprite_GetCarrySkillReward)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_GetCarrySkillReward();
        }
    }
}
