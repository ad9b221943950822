namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyExecuteAction : GameMsgBase
    {
        public uint m_nBabyID;
        public uint m_nActionID;

        public GameMsg_C2S_BabyExecuteAction() : base(GameMsgType.MSG_C2S_BabyExecuteAction)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nActionID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_nActionID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyExecuteAction();
        }
    }
}
