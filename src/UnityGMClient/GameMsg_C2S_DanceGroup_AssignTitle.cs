namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message holding a role ID followed by a title ID, both uint. The receiver
    /// reads them by position, so the two PutUInt calls must stay in this order.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_AssignTitle : GameMsgBase
    {
        public uint m_nRoleId;
        public uint m_nTitleId;

        public GameMsg_C2S_DanceGroup_AssignTitle() : base(GameMsgType.MSG_C2S_DanceGroup_AssignTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutUInt(m_nTitleId);

            return true;
        }
    }
}
