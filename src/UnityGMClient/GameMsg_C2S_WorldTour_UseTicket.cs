namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: uses a ticket item on a paid scene; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_UseTicket : GameMsgBase
    {
        public uint m_nSceneID;
        public uint m_nItemID;

        public GameMsg_C2S_WorldTour_UseTicket() : base(GameMsgType.MSG_C2S_WorldTour_UseTicket)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSceneID);
            DataOut.PutUInt(m_nItemID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSceneID = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_UseTicket();
        }
    }
}
