namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. The spirit power and the server time at which it next grows.
    /// </summary>
    public class GameMsg_S2C_GetSpriteRolePowerInfoRes : GameMsgBase
    {
        public uint m_nPower;
        public int m_nRecoveryTime;

        public GameMsg_S2C_GetSpriteRolePowerInfoRes() : base(GameMsgType.MSG_S2C_GetSpriteRolePowerInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPower);
            DataOut.PutInt(m_nRecoveryTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPower = DataIn.GetUInt();
            m_nRecoveryTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetSpriteRolePowerInfoRes();
        }
    }
}
