namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result of using a ticket on a paid scene; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_UseTicketRes : GameMsgBase
    {
        public uint m_nResult;
        public uint m_nSceneID;

        public GameMsg_S2C_WorldTour_UseTicketRes() : base(GameMsgType.MSG_S2C_WorldTour_UseTicketRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutUInt(m_nSceneID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nSceneID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_UseTicketRes();
        }
    }
}
