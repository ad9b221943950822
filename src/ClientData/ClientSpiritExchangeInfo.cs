using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The spirit exchange's list as the server last sent it, with the refreshes paid for and the
    /// free ones used today.
    /// </summary>
    public class ClientSpiritExchangeInfo
    {
        public List<ClientSpiritExchangeItem> listItems = new List<ClientSpiritExchangeItem>();
        public ushort alreadyRefreshCount;
        public uint freeRefreshCount;
    }
}
