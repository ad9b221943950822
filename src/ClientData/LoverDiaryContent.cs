using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// One entry of a couple's diary, as a page of the diary holds it: who wrote it, when
    /// (server time, seconds) and what, in the order it travels.
    /// </summary>
    public class LoverDiaryContent
    {
        public uint RoleID;
        public uint Time;
        public string Content = string.Empty;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(RoleID);
            DataOut.PutUInt(Time);
            DataOut.PutString(Content);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            RoleID = DataIn.GetUInt();
            Time = DataIn.GetUInt();
            Content = DataIn.GetPerfixString();
            return true;
        }
    }
}
