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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                CPresentInfo value = new CPresentInfo();
                value.doDecode(DataIn);
                MapPresent[key] = value;
            }
            return true;
        }
    }
}
