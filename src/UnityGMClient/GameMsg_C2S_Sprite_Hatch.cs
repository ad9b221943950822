namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: once or ten times (ESpriteHatchType), from which pool.
    /// </summary>
    public class GameMsg_C2S_Sprite_Hatch : GameMsgBase
    {
        public byte m_nHatchType;
        public uint m_nHatchPoolID;

        public GameMsg_C2S_Sprite_Hatch() : base(GameMsgType.MSG_C2S_Sprite_Hatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nHatchType);
            DataOut.PutUInt(m_nHatchPoolID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHatchType = DataIn.GetByte();
            m_nHatchPoolID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_Hatch();
        }
    }
}
