namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the reply to an idol road request (m_nAction names it, 0 for a
    /// plain sync) with its result code, the role's idol road after it, the chapter and threshold
    /// of a footprint exchange and the rewards given; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Idol_RoadRes : GameMsgBase
    {
        public const byte Action_Sync = 0;
        public const byte Action_GetRoadReward = 1;
        public const byte Action_BuyEnergy = 2;
        public const byte Action_EnterEventRoom = 3;
        public const byte Action_GetEventReward = 4;
        public const byte Action_UseEventSpeedUp = 5;

        public byte m_nAction;
        public uint m_nMsgCode;
        public IdolRoadInfo m_info = new IdolRoadInfo();
        public uint m_nChapterID;
        public uint m_nFootCount;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_Idol_RoadRes() : base(GameMsgType.MSG_S2C_Idol_RoadRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nAction);
            DataOut.PutUInt(m_nMsgCode);
            m_info.doEncode(DataOut);
            DataOut.PutUInt(m_nChapterID);
            DataOut.PutUInt(m_nFootCount);
            DataOut.PutUShort((ushort)m_listReward.Count);
            foreach (RewardItemElem item in m_listReward)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAction = DataIn.GetByte();
            m_nMsgCode = DataIn.GetUInt();
            m_info = new IdolRoadInfo();
            m_info.doDecode(DataIn);
            m_nChapterID = DataIn.GetUInt();
            m_nFootCount = DataIn.GetUInt();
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
            return new GameMsg_S2C_Idol_RoadRes();
        }
    }
}
