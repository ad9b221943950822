namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyTravelPhotoRes : GameMsgBase
    {
        public uint page;
        public byte count;
        public List<BabyTravelPhoto> photoList = new List<BabyTravelPhoto>();

        public GameMsg_S2C_BabyTravelPhotoRes() : base(GameMsgType.MSG_S2C_BabyTravelPhotoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(page);
            DataOut.PutByte(count);
            DataOut.PutUShort((ushort)photoList.Count);
            foreach (BabyTravelPhoto item in photoList)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            page = DataIn.GetUInt();
            count = DataIn.GetByte();
            photoList.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BabyTravelPhoto info = new BabyTravelPhoto();
                info.doDecode(DataIn);
                photoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyTravelPhotoRes();
        }
    }
}
