namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: creates an idol group with this name; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_CreateGroup : GameMsgBase
    {
        public string m_strName = "";

        public GameMsg_C2S_Idol_CreateGroup() : base(GameMsgType.MSG_C2S_Idol_CreateGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_CreateGroup();
        }
    }
}
