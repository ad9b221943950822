namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Sprite_SportsBettingRes : GameMsgBase
    {
        public uint m_nRes;
        public int m_nTimes;

        public GameMsg_S2C_Sprite_SportsBettingRes() : base(GameMsgType.MSG_S2c_Sprite_SportsBettingRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutInt(m_nTimes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nTimes = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_SportsBettingRes();
        }
    }
}
