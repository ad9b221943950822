namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the role's couple (no partner while single); its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_PushCoupleInfo : GameMsgBase
    {
        public CCoupleInfo m_CoupleInfo = new CCoupleInfo();

        public GameMSG_S2C_PushCoupleInfo() : base(GameMsgType.MSG_S2C_PushCoupleInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_CoupleInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CoupleInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_PushCoupleInfo();
        }
    }
}
