namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_EatRes : GameMsgBase
    {
        public uint m_nOwnerID;
        public long m_nFishID;
        public uint m_nAddValue;

        public GameMsg_S2C_EatRes() : base(GameMsgType.MSG_S2C_EatRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutLong(m_nFishID);
            DataOut.PutUInt(m_nAddValue);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOwnerID = DataIn.GetUInt();
            m_nFishID = DataIn.GetLong();
            m_nAddValue = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EatRes();
        }
    }
}
