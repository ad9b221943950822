/*
 * Server-to-client message whose only content is a uint result code, read into m_nMsgCode. No
 * encoder is defined.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_AssignTitleRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_DanceGroup_AssignTitleRes() : base(GameMsgType.MSG_S2C_DanceGroup_AssignTitleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Factory returning a new empty instance typed as GameMsgBase, ready for doDecode.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_AssignTitleRes();
        }
    }
}
