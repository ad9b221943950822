namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message whose payload is one uint, m_nDanceGroupID, written by PutUInt. No
    /// decode override is provided.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_SearchGroup : GameMsgBase
    {
        public uint m_nDanceGroupID;

        public GameMsg_C2S_DanceGroup_SearchGroup() : base(GameMsgType.MSG_C2S_DanceGroup_SearchGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDanceGroupID);
            return true;
        }
    }
}
