namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: posts a diary entry of the role's couple; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleDiary_Post : GameMsgBase
    {
        public string m_strContent = "";

        public GameMsg_C2S_CoupleDiary_Post() : base(GameMsgType.MSG_C2S_CoupleDiary_Post)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strContent);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strContent = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CoupleDiary_Post();
        }
    }
}
