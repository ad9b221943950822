namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result of locking on a puzzle; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_JigsawLockRes : GameMsgBase
    {
        public uint m_nResult;
        public byte m_nJigsawID;

        public GameMsg_S2C_WorldTour_JigsawLockRes() : base(GameMsgType.MSG_S2C_WorldTour_JigsawLockRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutByte(m_nJigsawID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nJigsawID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_JigsawLockRes();
        }
    }
}
