namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: starts the dance of an album's song (by its order in the album), with the friends
    /// in the co-singers' seats; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Perform_StartMusic : GameMsgBase
    {
        public short m_nAlbumID;
        public uint m_nOrderID;
        public List<uint> m_listAssistRoleID = new List<uint>();

        public GameMsg_C2S_Perform_StartMusic() : base(GameMsgType.MSG_C2S_Perform_StartMusic)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nAlbumID);
            DataOut.PutUInt(m_nOrderID);
            DataOut.PutUShort((ushort)m_listAssistRoleID.Count);
            foreach (uint id in m_listAssistRoleID)
            {
                DataOut.PutUInt(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAlbumID = DataIn.GetShort();
            m_nOrderID = DataIn.GetUInt();
            m_listAssistRoleID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listAssistRoleID.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Perform_StartMusic();
        }
    }
}
