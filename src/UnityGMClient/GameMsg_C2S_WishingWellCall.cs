namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WishingWellCall : GameMsgBase
    {
        public uint m_nPoolID;
        public byte m_nCallType;

        public GameMsg_C2S_WishingWellCall() : base(GameMsgType.MSG_C2S_WishingWellCall)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPoolID);
            DataOut.PutByte(m_nCallType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPoolID = DataIn.GetUInt();
            m_nCallType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WishingWellCall();
        }
    }
}
