/*
 * Server-to-client message whose payload is one uint title ID, read into m_nTitleID by doDecode.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_NotifyRemoveTitle : GameMsgBase
    {
        public uint m_nTitleID;

        public GameMsg_S2C_DanceGroup_NotifyRemoveTitle() : base(GameMsgType.MSG_S2C_DanceGroup_NotifyRemoveTitle)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTitleID = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory producing a fresh instance typed as GameMsgBase for decoding.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyRemoveTitle();
        }
    }
}
