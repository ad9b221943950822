/*
 * Server-to-client message with no body. doDecode reads nothing and returns true, so receiving the
 * GameMsgType is the whole notice.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyDismiss : GameMsgBase
    {
        public GameMsg_S2C_DanceGroup_NotifyDismiss() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyDismiss)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        /// <summary>
        /// Returns a new empty instance as GameMsgBase; no fields exist to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyDismiss();
        }
    }
}
