namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class MSG_P2C_PVP_Sprite_RebornRes : GameMsgBase
    {
        public MSG_P2C_PVP_Sprite_RebornRes() : base(GameMsgType.MSG_P2C_PVP_Sprite_RebornRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new MSG_P2C_PVP_Sprite_RebornRes();
        }
    }
}
