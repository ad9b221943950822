namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player of the scene begins dancing at a place of its stage (on hook: the dance goes on by itself); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_NotifyBeginRoomDance : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nPos;
        public bool m_bOnHook;

        public GameMsg_S2C_WorldTour_NotifyBeginRoomDance() : base(GameMsgType.MSG_S2C_WorldTour_NotifyBeginRoomDance)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nPos);
            DataOut.PutBool(m_bOnHook);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nPos = DataIn.GetByte();
            m_bOnHook = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_NotifyBeginRoomDance();
        }
    }
}
