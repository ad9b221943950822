namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message holding a mail title and body as two strings, then a ushort count
    /// and that many uint title IDs.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_SendMail : GameMsgBase
    {
        public string m_strMailTitle = "";
        public string m_strMailContent = "";
        public List<uint> m_listTitleID = new List<uint>();

        public GameMsg_C2S_DanceGroup_SendMail() : base(GameMsgType.MSG_C2S_DanceGroup_SendMail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strMailTitle);
            DataOut.PutString(m_strMailContent);
            // The count prefix is a ushort, so the list must hold at most 65535 IDs. An empty list
            // writes a zero count and no IDs at all.
            DataOut.PutUShort((ushort) m_listTitleID.Count);
            for (int i = 0, icnt = m_listTitleID.Count; i < icnt; ++i)
            {
                DataOut.PutUInt(m_listTitleID[i]);
            }

            return true;
        }
    }
}
