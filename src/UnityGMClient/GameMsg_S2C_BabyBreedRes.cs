namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyBreedRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public BabyInfo m_baby = new BabyInfo();

        public GameMsg_S2C_BabyBreedRes() : base(GameMsgType.MSG_S2C_BabyBreedRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_baby.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_baby = new BabyInfo();
            m_baby.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyBreedRes();
        }
    }
}
