namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivitySpriteHatchPoolRes : GameMsgBase
    {
        public ActivitySpriteHatchPool m_pool = new ActivitySpriteHatchPool();

        public GameMsg_S2C_GetActivitySpriteHatchPoolRes() : base(GameMsgType.MSG_S2C_GetActivitySpriteHatchPoolRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_pool.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_pool = new ActivitySpriteHatchPool();
            m_pool.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivitySpriteHatchPoolRes();
        }
    }
}
