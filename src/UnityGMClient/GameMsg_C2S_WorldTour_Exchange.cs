namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: exchanges for a good of a shop of the world tour; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_Exchange : GameMsgBase
    {
        public byte m_nType;
        public uint m_nExchangeID;

        public GameMsg_C2S_WorldTour_Exchange() : base(GameMsgType.MSG_C2S_WorldTour_Exchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nExchangeID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_Exchange();
        }
    }
}
