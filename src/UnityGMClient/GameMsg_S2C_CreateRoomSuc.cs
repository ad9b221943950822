namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the room made or entered, with its players; its fields travel
    /// in the order declared.
    /// </summary>
    public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
    {
        public RoomBriefInfo m_RoomInfo = new RoomBriefInfo();
        public List<RoomPlayerInfo> m_listPlayer = new List<RoomPlayerInfo>();

        public GameMsg_S2C_CreateRoomSuc() : base(GameMsgType.MSG_S2C_CreateRoomSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_RoomInfo.doEncode(DataOut);
            DataOut.PutUShort((ushort)m_listPlayer.Count);
            foreach (RoomPlayerInfo item in m_listPlayer)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo = new RoomBriefInfo();
            m_RoomInfo.doDecode(DataIn);
            m_listPlayer.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RoomPlayerInfo item = new RoomPlayerInfo();
                item.doDecode(DataIn);
                m_listPlayer.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomSuc();
        }
    }
}
