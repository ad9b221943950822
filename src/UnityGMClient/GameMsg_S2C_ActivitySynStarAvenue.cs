namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ActivitySynStarAvenue : GameMsgBase
    {
        public uint m_nLevel;

        public GameMsg_S2C_ActivitySynStarAvenue() : base(GameMsgType.MSG_S2C_ActivitySynStarAvenue)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivitySynStarAvenue();
        }
    }
}
