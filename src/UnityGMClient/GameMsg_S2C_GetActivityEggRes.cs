namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityEggRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public ActivityEggInfo m_Info = new ActivityEggInfo();

        public GameMsg_S2C_GetActivityEggRes() : base(GameMsgType.MSG_S2C_GetActivityEggRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_Info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_Info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityEggRes();
        }
    }
}
