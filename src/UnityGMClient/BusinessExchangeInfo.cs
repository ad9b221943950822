namespace UnityGMClient
{
    using System.Collections.Generic;

    /// <summary>
    /// The witch shop's (the business street's) exchanges made: how many of each exchange, by
    /// its id's low byte.
    /// </summary>
    public class BusinessExchangeInfo
    {
        public Dictionary<ushort, ushort> m_mapTotal = new Dictionary<ushort, ushort>();
    }
}
