namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: a row of the baby ranking, the
    /// couple and their children.
    /// </summary>
    public class CBabyRankClientInfo
    {
        public List<CBabyRankPlayerInfo> coupleList = new List<CBabyRankPlayerInfo>();
        public List<BabyInfo> babyList = new List<BabyInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)coupleList.Count);
            foreach (CBabyRankPlayerInfo item in coupleList)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)babyList.Count);
            foreach (BabyInfo item in babyList)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            coupleList.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                CBabyRankPlayerInfo item1 = new CBabyRankPlayerInfo();
                item1.doDecode(DataIn);
                coupleList.Add(item1);
            }
            babyList.Clear();
            ushort cnt2 = DataIn.GetUShort();
            for (int i2 = 0; i2 < cnt2; ++i2)
            {
                BabyInfo item2 = new BabyInfo();
                item2.doDecode(DataIn);
                babyList.Add(item2);
            }
            return true;
        }
    }
}
