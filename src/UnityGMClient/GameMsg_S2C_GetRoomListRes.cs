namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetRoomListRes : GameMsgBase
    {
        public int m_nCurPage;
        public uint m_nTotalCount;
        public List<RoomBriefInfo> m_RoomInfoList = new List<RoomBriefInfo>();

        public GameMsg_S2C_GetRoomListRes() : base(GameMsgType.MSG_S2C_GetRoomListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCurPage);
            DataOut.PutUInt(m_nTotalCount);
            DataOut.PutUShort((ushort)m_RoomInfoList.Count);
            foreach (RoomBriefInfo item in m_RoomInfoList)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetUInt();
            m_RoomInfoList.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RoomBriefInfo info = new RoomBriefInfo();
                info.doDecode(DataIn);
                m_RoomInfoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRoomListRes();
        }
    }
}
