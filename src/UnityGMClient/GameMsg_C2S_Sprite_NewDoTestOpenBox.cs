namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the catching game whose box is opened (ECatchSpriteNewDoTestType).
    /// </summary>
    public class GameMsg_C2S_Sprite_NewDoTestOpenBox : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_Sprite_NewDoTestOpenBox() : base(GameMsgType.MSG_C2S_Sprite_NewDoTestOpenBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_NewDoTestOpenBox();
        }
    }
}
