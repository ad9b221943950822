namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the one-click
    /// fertilizing's result (0 done), and how many fertilizers were used.
    /// </summary>
    public class GameMsg_S2C_OneClick_FertilizeRes : GameMsgBase
    {
        public ushort m_nResult;
        public byte m_nUseCount;

        public GameMsg_S2C_OneClick_FertilizeRes() : base(GameMsgType.MSG_S2C_OneClick_FertilizeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutByte(m_nUseCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nUseCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OneClick_FertilizeRes();
        }
    }
}
