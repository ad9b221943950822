namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the player does a facility action (build, grow the tree, clean the spring; the
    /// type as in the facility sync) at a tier of the facility table; its fields travel in the
    /// order declared. The answer is GameMsg_S2C_DanceGroup_UpdateFacilityRes.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_UpdateFacility : GameMsgBase
    {
        public byte m_nType;
        public uint m_nFiles;

        public GameMsg_C2S_DanceGroup_UpdateFacility() : base(GameMsgType.MSG_C2S_DanceGroup_UpdateFacility)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nFiles);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nFiles = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceGroup_UpdateFacility();
        }
    }
}
