namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Line switch reply: the result (a byte) and the line the client is on afterwards.
    /// </summary>
    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        public SwitchLineResult m_enumResult;
        public int m_dstLine;

        public GameMsg_S2C_SwitchLineRes() : base(GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_enumResult);
            DataOut.PutInt(m_dstLine);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_enumResult = (SwitchLineResult)DataIn.GetByte();
            m_dstLine = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchLineRes();
        }
    }
}
