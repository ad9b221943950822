namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a facility action (0 when done); its fields travel
    /// in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceGroup_UpdateFacilityRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_UpdateFacilityRes() : base(GameMsgType.MSG_S2C_DanceGroup_UpdateFacilityRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_UpdateFacilityRes();
        }
    }
}
