namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result of lighting a piece of a puzzle, and its rewards; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_JigsawOpenRes : GameMsgBase
    {
        public uint m_nResult;
        public byte m_nJigsawID;
        public byte m_nPieceID;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_WorldTour_JigsawOpenRes() : base(GameMsgType.MSG_S2C_WorldTour_JigsawOpenRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutByte(m_nJigsawID);
            DataOut.PutByte(m_nPieceID);
            DataOut.PutUShort((ushort)m_listReward.Count);
            for (int i = 0; i < m_listReward.Count; ++i)
            {
                m_listReward[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nJigsawID = DataIn.GetByte();
            m_nPieceID = DataIn.GetByte();
            m_listReward.Clear();
            ushort listRewardCount = DataIn.GetUShort();
            for (int i = 0; i < listRewardCount; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_listReward.Add(elem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_JigsawOpenRes();
        }
    }
}
