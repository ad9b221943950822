namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the magic array slot and the spirit placed in it.
    /// </summary>
    public class GameMsg_C2S_Sprite_MagicArrayReplace : GameMsgBase
    {
        public byte m_nSlot;
        public string m_strSingleID = "";

        public GameMsg_C2S_Sprite_MagicArrayReplace() : base(GameMsgType.MSG_C2S_Sprite_MagicArrayReplace)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSlot);
            DataOut.PutString(m_strSingleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSlot = DataIn.GetByte();
            m_strSingleID = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_MagicArrayReplace();
        }
    }
}
