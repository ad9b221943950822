namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Collect : GameMsgBase
    {
        public uint m_nOwnerID;
        public long m_nFishID;

        public GameMsg_C2S_Collect() : base(GameMsgType.MSG_C2S_Collect)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutLong(m_nFishID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOwnerID = DataIn.GetUInt();
            m_nFishID = DataIn.GetLong();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Collect();
        }
    }
}
