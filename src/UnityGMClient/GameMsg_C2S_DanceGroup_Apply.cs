namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message carrying one group ID as a uint. doEncode writes it and doDecode
    /// reads it back, so both use the same four-byte layout.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_Apply : GameMsgBase
    {
        public uint m_nDanceGroupID;

        public GameMsg_C2S_DanceGroup_Apply() : base(GameMsgType.MSG_C2S_DanceGroup_Apply)
        {
        }

        /// <summary>
        /// Nothing else is written, so a reader that consumes one uint gets the whole payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDanceGroupID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDanceGroupID = DataIn.GetUInt();
            return true;
        }
    }
}
