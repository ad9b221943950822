/*
 * Server-to-client message carrying one string read with GetPerfixString into m_strNewName. The
 * field starts empty, not null.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyRename : GameMsgBase
    {
        public string m_strNewName = "";

        public GameMsg_S2C_DanceGroup_NotifyRename() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyRename)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strNewName = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
        /// Factory returning a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyRename();
        }
    }
}
