namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_God_Pray : GameMsgBase
    {
        public uint m_nPrayID;

        public GameMsg_C2S_God_Pray() : base(GameMsgType.MSG_C2S_God_Pray)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPrayID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPrayID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_God_Pray();
        }
    }
}
