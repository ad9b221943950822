namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoleCity : GameMsgBase
    {
        public string m_strChangeCity = "";

        public GameMsg_C2S_ChangeRoleCity() : base(GameMsgType.MSG_C2S_ChangeRoleCity)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strChangeCity);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strChangeCity = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoleCity();
        }
    }
}
