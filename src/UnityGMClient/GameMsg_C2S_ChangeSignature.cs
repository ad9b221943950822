namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeSignature : GameMsgBase
    {
        public string m_strChangeSignature = "";

        public GameMsg_C2S_ChangeSignature() : base(GameMsgType.MSG_C2S_ChangeSignature)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strChangeSignature);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strChangeSignature = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeSignature();
        }
    }
}
