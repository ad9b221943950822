namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CRolePresentInfo
    {
        public Dictionary<uint, CPresentInfo> MapPresent = new Dictionary<uint, CPresentInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)MapPresent.Count);
            foreach (KeyValuePair<uint, CPresentInfo> pair in MapPresent)
            {
                DataOut.PutUInt(pair.Key);
                pair.Value.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            MapPresent.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                uint key1 = DataIn.GetUInt();
                CPresentInfo value1 = new CPresentInfo();
                value1.doDecode(DataIn);
                MapPresent[key1] = value1;
            }
            return true;
        }
    }
}
