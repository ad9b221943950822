namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyStudyRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nValue;
        public uint m_nFinishTime;

        public GameMsg_S2C_BabyStudyRes() : base(GameMsgType.MSG_S2C_BabyStudyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nValue);
            DataOut.PutUInt(m_nFinishTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nValue = DataIn.GetUInt();
            m_nFinishTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyStudyRes();
        }
    }
}
