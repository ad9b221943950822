/*
 * Server-to-client message whose payload is one string, read with GetPerfixString into
 * m_strAnnouncement. The field defaults to an empty string before decoding.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement : GameMsgBase
    {
        public string m_strAnnouncement = "";

        public GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateAnnouncement)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strAnnouncement = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
        /// Static factory giving a fresh instance, so each decoded announcement lands in its own
        /// object.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement();
        }
    }
}
