namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeHomeSpriteShow : GameMsgBase
    {
        public byte m_nPos;
        public uint m_nSpriteID;

        public GameMsg_C2S_ChangeHomeSpriteShow() : base(GameMsgType.MSG_C2S_ChangeHomeSpriteShow)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPos);
            DataOut.PutUInt(m_nSpriteID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPos = DataIn.GetByte();
            m_nSpriteID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeHomeSpriteShow();
        }
    }
}
