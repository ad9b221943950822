namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the minutes bought off the magic array's cooldown.
    /// </summary>
    public class GameMsg_C2S_Sprite_MagicArraySpeedUp : GameMsgBase
    {
        public short m_nMinutes;

        public GameMsg_C2S_Sprite_MagicArraySpeedUp() : base(GameMsgType.MSG_C2S_Sprite_MagicArraySpeedUp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nMinutes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMinutes = DataIn.GetShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_MagicArraySpeedUp();
        }
    }
}
