namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message whose payload is a single uint, the role ID in m_nNewLeader,
    /// written by PutUInt with nothing after it.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_ChangeLeader : GameMsgBase
    {
        public uint m_nNewLeader;

        public GameMsg_C2S_DanceGroup_ChangeLeader() : base(GameMsgType.MSG_C2S_DanceGroup_ChangeLeader)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nNewLeader);
            return true;
        }
    }
}
