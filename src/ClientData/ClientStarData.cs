namespace ClientData
{
    /// <summary>
    /// One star of a star sign: the sand put into it so far, whether it is lit, the star before it
    /// and the sign it belongs to.
    /// </summary>
    public class ClientStarData
    {
        public uint ID;
        public Item_t_light_star Config;
        public uint CurrentCount;
        public bool IsFinished;
        public ClientStarData m_PreStar;
        public ClientStarSignData m_SignData;

        public StarPointType StarType
        {
            get { return (StarPointType)Config.f_StarType; }
        }
    }
}
