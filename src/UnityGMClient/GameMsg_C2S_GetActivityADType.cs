namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared. Asks for an ad type's state, with the
    /// time of the settings the client holds (0 for none).
    /// </summary>
    public class GameMsg_C2S_GetActivityADType : GameMsgBase
    {
        public byte m_nType;
        public uint m_nConfigTime;

        public GameMsg_C2S_GetActivityADType() : base(GameMsgType.MSG_C2S_GetActivityADType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nConfigTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nConfigTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivityADType();
        }
    }
}
