namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's interactions with the deer today; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_GetJigsawDailyRes : GameMsgBase
    {
        public uint m_nInteractCount;

        public GameMsg_S2C_WorldTour_GetJigsawDailyRes() : base(GameMsgType.MSG_S2C_WorldTour_GetJigsawDailyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nInteractCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInteractCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_GetJigsawDailyRes();
        }
    }
}
