namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: adds a song to the role's favourites or takes it out; its fields travel in the
    /// order declared.
    /// </summary>
    public class GameMsg_C2S_CollectMusic_Modify : GameMsgBase
    {
        public uint m_nMusicID;
        public bool m_bIsAdd;

        public GameMsg_C2S_CollectMusic_Modify() : base(GameMsgType.MSG_C2S_CollectMusic_Modify)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutBool(m_bIsAdd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUInt();
            m_bIsAdd = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CollectMusic_Modify();
        }
    }
}
