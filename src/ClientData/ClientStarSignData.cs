using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// One star sign and its stars. A sign is open when it has no sign before it (f_FrontID) or
    /// when every star of that sign is lit.
    /// </summary>
    public class ClientStarSignData
    {
        public uint ID;
        public Item_t_star_sign Config;
        public List<ClientStarData> Stars = new List<ClientStarData>();

        public bool IsOpen
        {
            get
            {
                if (Config.f_FrontID == 0)
                {
                    return true;
                }
                ClientStarSignData front = ClientStarSign.Singleton.GetStarSignData(Config.f_FrontID);
                return front != null && front.CheckFinished();
            }
        }

        /// <summary>Every star of the sign is lit.</summary>
        public bool CheckFinished()
        {
            for (int i = 0; i < Stars.Count; i++)
            {
                if (!Stars[i].IsFinished)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
