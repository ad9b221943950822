namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result of inviting a player into a paid scene; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_InviteUserRes : GameMsgBase
    {
        public uint m_nResult;

        public GameMsg_S2C_WorldTour_InviteUserRes() : base(GameMsgType.MSG_S2C_WorldTour_InviteUserRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_InviteUserRes();
        }
    }
}
