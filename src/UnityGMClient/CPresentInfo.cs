namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CPresentInfo
    {
        public uint PresentID;
        public uint Count;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(PresentID);
            DataOut.PutUInt(Count);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            PresentID = DataIn.GetUInt();
            Count = DataIn.GetUInt();
            return true;
        }
    }
}
