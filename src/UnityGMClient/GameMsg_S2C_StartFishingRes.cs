namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_StartFishingRes : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nFishType;
        public float m_fSecond;

        public GameMsg_S2C_StartFishingRes() : base(GameMsgType.MSG_S2C_StartFishingRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUInt(m_nFishType);
            DataOut.PutFloat(m_fSecond);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nFishType = DataIn.GetUInt();
            m_fSecond = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartFishingRes();
        }
    }
}
