namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyBreedSpeedRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nBabyID;
        public uint m_nTime;

        public GameMsg_S2C_BabyBreedSpeedRes() : base(GameMsgType.MSG_S2C_BabyBreedSpeedRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nBabyID = DataIn.GetUInt();
            m_nTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyBreedSpeedRes();
        }
    }
}
