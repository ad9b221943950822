/*
 * Server-to-client list page: a ushort page, a byte apply count, a uint total, then a
 * ushort-counted run of DanceGroupListInfo records. doEncode and doDecode use the same field
 * order, so the message round-trips through its own methods.
 */
namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_GetListRes : GameMsgBase
    {
        public ushort m_nPage;
        public byte m_nApplyCount;
        public uint m_nTotalCount;
        public List<DanceGroupListInfo> m_listInfo = new List<DanceGroupListInfo>();

        public GameMsg_S2C_DanceGroup_GetListRes() : base(GameMsgType.MSG_S2C_DanceGroup_GetListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            DataOut.PutByte(m_nApplyCount);
            DataOut.PutUInt(m_nTotalCount);
            // The count is cast to ushort, so the list must stay at 65535 entries or fewer for the
            // prefix to match the records that follow.
            DataOut.PutUShort((ushort)m_listInfo.Count);
            foreach (DanceGroupListInfo info in m_listInfo)
            {
                info.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetUShort();
            m_nApplyCount = DataIn.GetByte();
            m_nTotalCount = DataIn.GetUInt();
            // m_nTotalCount is read separately from this count; the loop uses only this ushort.
            // For example, a prefix of 3 reads three records whatever the total says.
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                // Each record reads its own fields from the shared buffer, so the byte offset
                // advances record by record.
                DanceGroupListInfo info = new DanceGroupListInfo();
                info.doDecode(DataIn);
                m_listInfo.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_GetListRes();
        }
    }
}
