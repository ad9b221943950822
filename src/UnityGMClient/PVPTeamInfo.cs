namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PVPTeamInfo
    {
        public byte pvpTpye;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(pvpTpye);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            pvpTpye = DataIn.GetByte();
            return true;
        }
    }
}
