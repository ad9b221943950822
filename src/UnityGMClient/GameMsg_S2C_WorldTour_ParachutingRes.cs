namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the parachute jumps left today, and whether a jump begins; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_ParachutingRes : GameMsgBase
    {
        public uint m_nResult;
        public bool m_bBegin;
        public uint m_nLeftCount;

        public GameMsg_S2C_WorldTour_ParachutingRes() : base(GameMsgType.MSG_S2C_WorldTour_ParachutingRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutBool(m_bBegin);
            DataOut.PutUInt(m_nLeftCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_bBegin = DataIn.GetBool();
            m_nLeftCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_ParachutingRes();
        }
    }
}
