namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CheckHomeVisit : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bInvite;

        public GameMsg_C2S_CheckHomeVisit() : base(GameMsgType.MSG_C2S_CheckHomeVisit)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bInvite);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_bInvite = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CheckHomeVisit();
        }
    }
}
