namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetMonthQuestInfoRes : GameMsgBase
    {
        public uint m_nActivityID;

        public GameMsg_S2C_GetMonthQuestInfoRes() : base(GameMsgType.MSG_S2C_GetMonthQuestInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nActivityID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nActivityID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMonthQuestInfoRes();
        }
    }
}
