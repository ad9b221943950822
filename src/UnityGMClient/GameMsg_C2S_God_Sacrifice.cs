namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_God_Sacrifice : GameMsgBase
    {
        public bool isQuick;
        public ushort m_nStageID;

        public GameMsg_C2S_God_Sacrifice() : base(GameMsgType.MSG_C2S_God_Sacrifice)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(isQuick);
            DataOut.PutUShort(m_nStageID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            isQuick = DataIn.GetBool();
            m_nStageID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_God_Sacrifice();
        }
    }
}
