/*
 * Client-to-server message whose payload is the single uint in m_nKickedRoleID, written by PutUInt
 * with nothing following it.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_KickMember : GameMsgBase
    {
        public uint m_nKickedRoleID;

        public GameMsg_C2S_DanceGroup_KickMember() : base(GameMsgType.MSG_C2S_DanceGroup_KickMember)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nKickedRoleID);
            return true;
        }
    }
}
