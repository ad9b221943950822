namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ChangeHomeSpriteShowRes : GameMsgBase
    {
        public ushort m_nResult;
        public byte m_nPos;
        public uint m_nSpriteID;

        public GameMsg_S2C_ChangeHomeSpriteShowRes() : base(GameMsgType.MSG_S2C_ChangeHomeSpriteShowRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutByte(m_nPos);
            DataOut.PutUInt(m_nSpriteID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nPos = DataIn.GetByte();
            m_nSpriteID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeHomeSpriteShowRes();
        }
    }
}
