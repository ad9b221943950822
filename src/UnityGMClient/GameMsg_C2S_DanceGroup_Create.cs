namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message carrying a group name. doEncode writes it with PutString and
    /// doDecode reads it with GetPerfixString.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_Create : GameMsgBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so encoding an unset message still has a
        /// string to pass to PutString.
        /// </summary>
        public string m_strName = "";

        public GameMsg_C2S_DanceGroup_Create() : base(GameMsgType.MSG_C2S_DanceGroup_Create)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            return true;
        }
    }
}
