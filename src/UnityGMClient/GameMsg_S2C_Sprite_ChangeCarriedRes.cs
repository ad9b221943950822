namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success,
    /// and the id is then the spirit carried (empty for none).
    /// </summary>
    public class GameMsg_S2C_Sprite_ChangeCarriedRes : GameMsgBase
    {
        public uint m_nResult;
        public string m_strSingleID = "";

        public GameMsg_S2C_Sprite_ChangeCarriedRes() : base(GameMsgType.MSG_S2C_Sprite_ChangeCarriedRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutString(m_strSingleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_strSingleID = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_ChangeCarriedRes();
        }
    }
}
