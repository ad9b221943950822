namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared. An empty id carries no spirit.
    /// </summary>
    public class GameMsg_C2S_Sprite_ChangeCarried : GameMsgBase
    {
        public string m_strSingleID = "";

        public GameMsg_C2S_Sprite_ChangeCarried() : base(GameMsgType.MSG_C2S_Sprite_ChangeCarried)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strSingleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strSingleID = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_ChangeCarried();
        }
    }
}
