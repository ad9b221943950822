/*
 * Server-to-client message whose payload is one DanceGroupTitle. doDecode fills the title created
 * at field initialisation, so m_title is never null.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyUpdateTitle : GameMsgBase
    {
        public DanceGroupTitle m_title = new DanceGroupTitle();

        public GameMsg_S2C_DanceGroup_NotifyUpdateTitle() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateTitle)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The title reads its own fields from the buffer, so this message's layout is exactly
            // that of DanceGroupTitle.
            m_title.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyUpdateTitle();
        }
    }
}
