namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CheckCharge : GameMsgBase
    {
        public uint m_nChargeID;
        public string m_strDeviceID = "";
        public bool m_bIsIOS;

        public GameMsg_C2S_CheckCharge() : base(GameMsgType.MSG_C2S_CheckCharge)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nChargeID);
            DataOut.PutString(m_strDeviceID);
            DataOut.PutBool(m_bIsIOS);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nChargeID = DataIn.GetUInt();
            m_strDeviceID = DataIn.GetPerfixString();
            m_bIsIOS = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CheckCharge();
        }
    }
}
