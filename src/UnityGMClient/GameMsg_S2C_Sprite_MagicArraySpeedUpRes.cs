namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the cooldown left, in seconds, follows.
    /// </summary>
    public class GameMsg_S2C_Sprite_MagicArraySpeedUpRes : GameMsgBase
    {
        public uint m_nRes;
        public uint m_nLeftCD;

        public GameMsg_S2C_Sprite_MagicArraySpeedUpRes() : base(GameMsgType.MSG_S2C_Sprite_MagicArraySpeedUpRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutUInt(m_nLeftCD);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nLeftCD = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_MagicArraySpeedUpRes();
        }
    }
}
