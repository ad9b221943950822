namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Eat : GameMsgBase
    {
        public uint m_nOwnerID;
        public long m_nFishID;
        public uint m_nCount;

        public GameMsg_C2S_Eat() : base(GameMsgType.MSG_C2S_Eat)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutLong(m_nFishID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOwnerID = DataIn.GetUInt();
            m_nFishID = DataIn.GetLong();
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Eat();
        }
    }
}
