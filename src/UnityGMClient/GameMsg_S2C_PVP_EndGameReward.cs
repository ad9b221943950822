namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a casual battle's end reward, with the cards the player has turned over today; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_PVP_EndGameReward : GameMsgBase
    {
        public byte m_DrawNum;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_PVP_EndGameReward() : base(GameMsgType.MSG_S2C_PVP_EndGameReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_DrawNum);
            DataOut.PutUShort((ushort)m_listReward.Count);
            foreach (RewardItemElem item in m_listReward)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_DrawNum = DataIn.GetByte();
            m_listReward.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listReward.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PVP_EndGameReward();
        }
    }
}
