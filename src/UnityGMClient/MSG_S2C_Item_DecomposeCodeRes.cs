namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class MSG_S2C_Item_DecomposeCodeRes : GameMsgBase
    {
        public MSG_S2C_Item_DecomposeCodeRes() : base(GameMsgType.MSG_S2C_Item_DecomposeCodeRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new MSG_S2C_Item_DecomposeCodeRes();
        }
    }
}
