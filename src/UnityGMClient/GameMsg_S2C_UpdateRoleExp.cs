namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateRoleExp : GameMsgBase
    {
        public uint m_nExp;
        public ushort m_nLevel;

        public GameMsg_S2C_UpdateRoleExp() : base(GameMsgType.MSG_S2C_UpdateRoleExp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExp);
            DataOut.PutUShort(m_nLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExp = DataIn.GetUInt();
            m_nLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRoleExp();
        }
    }
}
