namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoleName : GameMsgBase
    {
        public string m_strRoleName = "";
        public bool m_bUseCard;

        public GameMsg_C2S_ChangeRoleName() : base(GameMsgType.MSG_C2S_ChangeRoleName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoleName);
            DataOut.PutBool(m_bUseCard);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoleName = DataIn.GetPerfixString();
            m_bUseCard = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoleName();
        }
    }
}
