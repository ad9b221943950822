namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// One reward: an item, its count and how long it lasts (m_nMatune). The tables write it as
    /// "itemID,count,matune", the count and matune being optional.
    /// </summary>
    public class RewardItemElem
    {
        public uint m_nItemID;
        public uint m_nCount;
        public int m_nMatune;

        public RewardItemElem()
        {
        }

        public RewardItemElem(string str)
        {
            string[] parts = str.Split(',');
            m_nItemID = uint.Parse(parts[0]);
            if (parts.Length > 1)
            {
                m_nCount = uint.Parse(parts[1]);
            }
            if (parts.Length > 2)
            {
                m_nMatune = int.Parse(parts[2]);
            }
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nCount);
            DataOut.PutInt(m_nMatune);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nMatune = DataIn.GetInt();
            return true;
        }
    }
}
