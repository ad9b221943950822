namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a love letter asking a player to be the player's couple; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SendCoupleRequest : GameMsgBase
    {
        public uint m_nTargetID;
        public byte m_nStyle;
        public string m_strContent = "";

        public GameMsg_C2S_SendCoupleRequest() : base(GameMsgType.MSG_C2S_SendCoupleRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTargetID);
            DataOut.PutByte(m_nStyle);
            DataOut.PutString(m_strContent);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTargetID = DataIn.GetUInt();
            m_nStyle = DataIn.GetByte();
            m_strContent = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SendCoupleRequest();
        }
    }
}
