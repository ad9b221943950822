namespace ClientData
{
    /// <summary>
    /// A time-limited gift in the bag: when it was got, and how long its owner had been online
    /// for it at the last sync (seconds). The server sends it as "singleID,createTime,onlineTime".
    /// </summary>
    public class LimitTimeGiftData
    {
        public long singleID;
        public int createTime;
        public int onlineTime;

        public void DoDecode(string info)
        {
            string[] parts = info.Split(',');
            if (parts.Length > 0)
                long.TryParse(parts[0], out singleID);
            if (parts.Length > 1)
                int.TryParse(parts[1], out createTime);
            if (parts.Length > 2)
                int.TryParse(parts[2], out onlineTime);
        }
    }
}
