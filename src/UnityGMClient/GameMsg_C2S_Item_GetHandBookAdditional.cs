namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Item_GetHandBookAdditional : GameMsgBase
    {
        public uint m_nHandBookID;

        public GameMsg_C2S_Item_GetHandBookAdditional() : base(GameMsgType.MSG_C2S_Item_GetHandBookAdditional)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHandBookID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHandBookID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Item_GetHandBookAdditional();
        }
    }
}
