namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Role creation reply: m_nMsgCode 0 is success, any other value is the reason it failed.
    /// </summary>
    public class GameMsg_S2C_CreateRoleResult : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_CreateRoleResult() : base(GameMsgType.MSG_S2C_CreateRoleResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleResult();
        }
    }
}
