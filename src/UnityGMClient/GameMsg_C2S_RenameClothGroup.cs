namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: rename an outfit; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RenameClothGroup : GameMsgBase
    {
        public byte m_nGroupID;
        public string m_strName = "";

        public GameMsg_C2S_RenameClothGroup() : base(GameMsgType.MSG_C2S_RenameClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGroupID);
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RenameClothGroup();
        }
    }
}
