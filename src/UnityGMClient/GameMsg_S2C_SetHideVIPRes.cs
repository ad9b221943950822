namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SetHideVIPRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public bool m_bHideVIP;

        public GameMsg_S2C_SetHideVIPRes() : base(GameMsgType.MSG_S2C_SetHideVIPRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutBool(m_bHideVIP);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_bHideVIP = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetHideVIPRes();
        }
    }
}
