namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ActivityStarAvenueBuyLevelRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nLevel;
        public uint m_nBuyLevel;

        public GameMsg_S2C_ActivityStarAvenueBuyLevelRes() : base(GameMsgType.MSG_S2C_ActivityStarAvenueBuyLevelRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nLevel);
            DataOut.PutUInt(m_nBuyLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nLevel = DataIn.GetUInt();
            m_nBuyLevel = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivityStarAvenueBuyLevelRes();
        }
    }
}
