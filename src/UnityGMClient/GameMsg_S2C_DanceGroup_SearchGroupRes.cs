/*
 * Server-to-client search result: a bool found flag, then, only when it is true, a uint rank and
 * one DanceGroupListInfo record.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_SearchGroupRes : GameMsgBase
    {
        public bool m_bFound;
        public uint m_nRank;
        public DanceGroupListInfo m_info = new DanceGroupListInfo();

        public GameMsg_S2C_DanceGroup_SearchGroupRes() : base(GameMsgType.MSG_S2C_DanceGroup_SearchGroupRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bFound = DataIn.GetBool();
            // When the flag is false, no further bytes are read, and m_nRank and m_info keep their
            // defaults: 0 and the freshly constructed record.
            if (m_bFound)
            {
                m_nRank = DataIn.GetUInt();
                m_info.doDecode(DataIn);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_SearchGroupRes();
        }
    }
}
