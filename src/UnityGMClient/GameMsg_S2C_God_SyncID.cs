namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the group's god changed (it evolved into the next one), with the
    /// new god's experience and level; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_God_SyncID : GameMsgBase
    {
        public uint m_nGodId;
        public uint m_nGodExp;
        public ushort m_nGodLv;

        public GameMsg_S2C_God_SyncID() : base(GameMsgType.MSG_S2C_God_SyncID)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGodId);
            DataOut.PutUInt(m_nGodExp);
            DataOut.PutUShort(m_nGodLv);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGodId = DataIn.GetUInt();
            m_nGodExp = DataIn.GetUInt();
            m_nGodLv = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_SyncID();
        }
    }
}
