/*
 * Server-to-client message holding a uint role ID, a uint title ID, and a one-byte title level,
 * read in that order.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyAssignTitle : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nTitleID;
        public byte m_nTitleLevel;

        public GameMsg_S2C_DanceGroup_NotifyAssignTitle() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyAssignTitle)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nTitleID = DataIn.GetUInt();
            // The level is a single byte, so it is limited to 0 through 255. It is read last,
            // after the two four-byte IDs.
            m_nTitleLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyAssignTitle();
        }
    }
}
