namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: accept or refuse a family invitation; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ProcessFamilyApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bAccept;

        public GameMsg_C2S_ProcessFamilyApplication() : base(GameMsgType.MSG_C2S_ProcessFamilyApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bAccept);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_bAccept = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ProcessFamilyApplication();
        }
    }
}
