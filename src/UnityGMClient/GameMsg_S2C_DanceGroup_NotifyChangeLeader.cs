/*
 * Server-to-client message holding two uint role IDs: the new leader first, then the old one.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyChangeLeader : GameMsgBase
    {
        public uint m_nNewLeader;
        public uint m_nOldLeader;

        public GameMsg_S2C_DanceGroup_NotifyChangeLeader() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyChangeLeader)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order matters: swapping these reads would silently exchange the two IDs, because
            // both are plain uints.
            m_nNewLeader = DataIn.GetUInt();
            m_nOldLeader = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyChangeLeader();
        }
    }
}
