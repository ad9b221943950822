namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message that encodes only m_nDanceGroupID as a uint. It has no doDecode
    /// override, so decoding uses the GameMsgBase implementation.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_CancelApply : GameMsgBase
    {
        public uint m_nDanceGroupID;

        public GameMsg_C2S_DanceGroup_CancelApply() : base(GameMsgType.MSG_C2S_DanceGroup_CancelApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDanceGroupID);
            return true;
        }
    }
}
