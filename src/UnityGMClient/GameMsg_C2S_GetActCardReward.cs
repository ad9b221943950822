namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetActCardReward : GameMsgBase
    {
        public byte[] m_listRewardID = new byte[0];

        public GameMsg_C2S_GetActCardReward() : base(GameMsgType.MSG_C2S_GetActCardReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRewardID.Length);
            foreach (byte item in m_listRewardID)
            {
                DataOut.PutByte(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRewardID = new byte[DataIn.GetUShort()];
            for (int i = 0; i < m_listRewardID.Length; ++i)
            {
                m_listRewardID[i] = DataIn.GetByte();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActCardReward();
        }
    }
}
