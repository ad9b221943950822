namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Another role's aquarium: whose it is and its fish by id. Its fields travel in the order
    /// declared.
    /// </summary>
    public class OtherRolerFish
    {
        public uint m_nRoleID;
        public Dictionary<long, FishInfo> m_mapFish = new Dictionary<long, FishInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort((ushort)m_mapFish.Count);
            foreach (FishInfo item in m_mapFish.Values)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_mapFish.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                FishInfo item = new FishInfo();
                item.doDecode(DataIn);
                m_mapFish[item.m_nFishID] = item;
            }
            return true;
        }
    }
}
