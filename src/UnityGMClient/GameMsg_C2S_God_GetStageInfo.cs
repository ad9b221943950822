namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_God_GetStageInfo : GameMsgBase
    {
        public uint m_nStageID;

        public GameMsg_C2S_God_GetStageInfo() : base(GameMsgType.MSG_C2S_God_GetStageInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nStageID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nStageID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_God_GetStageInfo();
        }
    }
}
