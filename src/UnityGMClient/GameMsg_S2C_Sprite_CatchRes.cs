namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the ordeal's targets and the paid tries left follow.
    /// </summary>
    public class GameMsg_S2C_Sprite_CatchRes : GameMsgBase
    {
        public uint m_nRes;
        public int m_nTargetPerfect;
        public int m_nTargetScore;
        public int m_nTargetCombo;
        public int m_nLeftTestCount;

        public GameMsg_S2C_Sprite_CatchRes() : base(GameMsgType.MSG_S2C_Sprite_CatchRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutInt(m_nTargetPerfect);
            DataOut.PutInt(m_nTargetScore);
            DataOut.PutInt(m_nTargetCombo);
            DataOut.PutInt(m_nLeftTestCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nTargetPerfect = DataIn.GetInt();
            m_nTargetScore = DataIn.GetInt();
            m_nTargetCombo = DataIn.GetInt();
            m_nLeftTestCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_CatchRes();
        }
    }
}
