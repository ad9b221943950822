namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: invites a player into a paid scene, with one of the player's invitation tickets; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_InviteUser : GameMsgBase
    {
        public uint m_nSceneID;
        public uint m_nRoleID;

        public GameMsg_C2S_WorldTour_InviteUser() : base(GameMsgType.MSG_C2S_WorldTour_InviteUser)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSceneID);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSceneID = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_InviteUser();
        }
    }
}
