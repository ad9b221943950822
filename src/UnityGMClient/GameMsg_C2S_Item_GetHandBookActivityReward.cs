namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Item_GetHandBookActivityReward : GameMsgBase
    {
        public uint m_nHandBookActivityId;

        public GameMsg_C2S_Item_GetHandBookActivityReward() : base(GameMsgType.MSG_C2S_Item_GetHandBookActivityReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHandBookActivityId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHandBookActivityId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Item_GetHandBookActivityReward();
        }
    }
}
