namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the spirit fed and the food item used.
    /// </summary>
    public class GameMsg_C2S_Sprite_Feeding : GameMsgBase
    {
        public string m_strSingleID = "";
        public uint m_nItemID;

        public GameMsg_C2S_Sprite_Feeding() : base(GameMsgType.MSG_C2S_Sprite_Feeding)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strSingleID);
            DataOut.PutUInt(m_nItemID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strSingleID = DataIn.GetPerfixString();
            m_nItemID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_Feeding();
        }
    }
}
