namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_PushPresentInfo : GameMsgBase
    {
        public CRolePresentInfo InfoRolePresent = new CRolePresentInfo();

        public GameMSG_S2C_PushPresentInfo() : base(GameMsgType.MSG_S2C_PushPresentInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            InfoRolePresent.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            InfoRolePresent = new CRolePresentInfo();
            InfoRolePresent.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_PushPresentInfo();
        }
    }
}
