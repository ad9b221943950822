namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player of the scene stops dancing and frees its place of the stage; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_NotifyEndRoomDance : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nPos;

        public GameMsg_S2C_WorldTour_NotifyEndRoomDance() : base(GameMsgType.MSG_S2C_WorldTour_NotifyEndRoomDance)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nPos);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nPos = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_NotifyEndRoomDance();
        }
    }
}
