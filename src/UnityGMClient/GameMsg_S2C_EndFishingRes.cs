namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_EndFishingRes : GameMsgBase
    {
        public uint m_nFishType;

        public GameMsg_S2C_EndFishingRes() : base(GameMsgType.MSG_S2C_EndFishingRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFishType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFishType = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndFishingRes();
        }
    }
}
