namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SendBabyTravelItem : GameMsgBase
    {
        public uint m_nHandbookID;

        public GameMsg_C2S_SendBabyTravelItem() : base(GameMsgType.MSG_C2S_SendBabyTravelItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHandbookID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHandbookID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SendBabyTravelItem();
        }
    }
}
