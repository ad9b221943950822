namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a chat line heard (sender 0: the system's); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Chat : GameMsgBase
    {
        public byte m_nChannel;
        public byte m_nHornType;
        public uint m_nReceiverID;
        public string m_strContent = "";
        public bool m_bIsVoice;
        public BasePlayerInfo m_Sender = new BasePlayerInfo();
        public uint m_nBubbleID;

        public GameMsg_S2C_Chat() : base(GameMsgType.MSG_S2C_Chat)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nChannel);
            DataOut.PutByte(m_nHornType);
            DataOut.PutUInt(m_nReceiverID);
            DataOut.PutString(m_strContent);
            DataOut.PutBool(m_bIsVoice);
            m_Sender.doEncode(DataOut);
            DataOut.PutUInt(m_nBubbleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nChannel = DataIn.GetByte();
            m_nHornType = DataIn.GetByte();
            m_nReceiverID = DataIn.GetUInt();
            m_strContent = DataIn.GetPerfixString();
            m_bIsVoice = DataIn.GetBool();
            m_Sender.doDecode(DataIn);
            m_nBubbleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chat();
        }
    }
}
