namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the spirit point caught at, in which area.
    /// </summary>
    public class GameMsg_C2S_Sprite_Catch : GameMsgBase
    {
        public ushort m_nSpritePoint;
        public byte m_nArea;

        public GameMsg_C2S_Sprite_Catch() : base(GameMsgType.MSG_C2S_Sprite_Catch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSpritePoint);
            DataOut.PutByte(m_nArea);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSpritePoint = DataIn.GetUShort();
            m_nArea = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_Catch();
        }
    }
}
