namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateRoleMoney : GameMsgBase
    {
        public uint m_nPtCount;
        public uint m_nGoldCount;
        public uint m_nGemCount;

        public GameMsg_S2C_UpdateRoleMoney() : base(GameMsgType.MSG_S2C_UpdateRoleMoney)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPtCount);
            DataOut.PutUInt(m_nGoldCount);
            DataOut.PutUInt(m_nGemCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPtCount = DataIn.GetUInt();
            m_nGoldCount = DataIn.GetUInt();
            m_nGemCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRoleMoney();
        }
    }
}
