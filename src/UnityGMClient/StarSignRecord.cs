namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class StarSignRecord
    {
        public bool bFinished;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(bFinished);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            bFinished = DataIn.GetBool();
            return true;
        }
    }
}
