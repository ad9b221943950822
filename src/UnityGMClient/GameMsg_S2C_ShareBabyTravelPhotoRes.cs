namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ShareBabyTravelPhotoRes : GameMsgBase
    {
        public uint code;
        public uint shareTime;
        public List<RewardItemElem> rewardList = new List<RewardItemElem>();

        public GameMsg_S2C_ShareBabyTravelPhotoRes() : base(GameMsgType.MSG_S2C_ShareBabyTravelPhotoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(code);
            DataOut.PutUInt(shareTime);
            DataOut.PutUShort((ushort)rewardList.Count);
            foreach (RewardItemElem item in rewardList)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            code = DataIn.GetUInt();
            shareTime = DataIn.GetUInt();
            rewardList.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                rewardList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ShareBabyTravelPhotoRes();
        }
    }
}
