namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: put on an outfit; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SelectClothGroup : GameMsgBase
    {
        public byte m_nGroupID;

        public GameMsg_C2S_SelectClothGroup() : base(GameMsgType.MSG_C2S_SelectClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGroupID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SelectClothGroup();
        }
    }
}
