namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CheckIn : GameMsgBase
    {
        public uint m_nMsgCode;
        public RewardItemElem m_ItemReward = new RewardItemElem();

        public GameMsg_S2C_CheckIn() : base(GameMsgType.MSG_S2C_CheckIn)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_ItemReward.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_ItemReward = new RewardItemElem();
            m_ItemReward.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckIn();
        }
    }
}
