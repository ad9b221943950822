namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class ItemDiscolor
    {

        public bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
