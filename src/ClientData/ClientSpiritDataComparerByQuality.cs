using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// Orders spirits for the lists: the higher quality first, then the higher star level, then the
    /// higher level.
    /// </summary>
    public class ClientSpiritDataComparerByQuality : IComparer<ClientSpiritData>
    {
        public int Compare(ClientSpiritData x, ClientSpiritData y)
        {
            int res = y.Quality.CompareTo(x.Quality);
            if (res == 0)
            {
                res = y.StarLevel.CompareTo(x.StarLevel);
            }
            if (res == 0)
            {
                res = y.CurrentLevel.CompareTo(x.CurrentLevel);
            }
            return res;
        }
    }
}
