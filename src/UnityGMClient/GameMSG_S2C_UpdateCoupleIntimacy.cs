namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the couple's intimacy now; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_UpdateCoupleIntimacy : GameMsgBase
    {
        public uint m_nIntimacy;

        public GameMSG_S2C_UpdateCoupleIntimacy() : base(GameMsgType.MSG_S2C_UpdateCoupleIntimacy)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIntimacy);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIntimacy = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_UpdateCoupleIntimacy();
        }
    }
}
