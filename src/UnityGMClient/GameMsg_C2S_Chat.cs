namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a chat line to a channel (to a player in private); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Chat : GameMsgBase
    {
        public byte m_nChannel;
        public byte m_nHornType;
        public uint m_nReceiverID;
        public string m_strContent = "";
        public bool m_bIsVoice;

        public GameMsg_C2S_Chat() : base(GameMsgType.MSG_C2S_Chat)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nChannel);
            DataOut.PutByte(m_nHornType);
            DataOut.PutUInt(m_nReceiverID);
            DataOut.PutString(m_strContent);
            DataOut.PutBool(m_bIsVoice);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nChannel = DataIn.GetByte();
            m_nHornType = DataIn.GetByte();
            m_nReceiverID = DataIn.GetUInt();
            m_strContent = DataIn.GetPerfixString();
            m_bIsVoice = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Chat();
        }
    }
}
