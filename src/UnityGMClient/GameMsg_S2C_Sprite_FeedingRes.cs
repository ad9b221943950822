namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success.
    /// </summary>
    public class GameMsg_S2C_Sprite_FeedingRes : GameMsgBase
    {
        public uint m_nRes;

        public GameMsg_S2C_Sprite_FeedingRes() : base(GameMsgType.MSG_S2C_Sprite_FeedingRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_FeedingRes();
        }
    }
}
