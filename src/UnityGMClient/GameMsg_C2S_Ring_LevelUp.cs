namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: raise a ring one star (by its row index); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Ring_LevelUp : GameMsgBase
    {
        public uint m_nIndexID;

        public GameMsg_C2S_Ring_LevelUp() : base(GameMsgType.MSG_C2S_Ring_LevelUp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndexID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndexID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Ring_LevelUp();
        }
    }
}
