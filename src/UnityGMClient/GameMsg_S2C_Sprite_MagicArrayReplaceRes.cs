namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the slot and the spirit now placed in it follow.
    /// </summary>
    public class GameMsg_S2C_Sprite_MagicArrayReplaceRes : GameMsgBase
    {
        public uint m_nRes;
        public byte m_nSlot;
        public string m_strSingleID = "";

        public GameMsg_S2C_Sprite_MagicArrayReplaceRes() : base(GameMsgType.MSG_S2C_Sprite_MagicArrayReplaceRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutByte(m_nSlot);
            DataOut.PutString(m_strSingleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nSlot = DataIn.GetByte();
            m_strSingleID = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_MagicArrayReplaceRes();
        }
    }
}
