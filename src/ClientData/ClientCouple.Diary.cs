using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The couple diary: the check-in days and intimacy that the diary window shows.
    /// </summary>
    public partial class ClientCouple
    {
        private CoupleDiary m_CoupleDiary = new CoupleDiary();

        public CoupleDiary CoupleDiary
        {
            get { return m_CoupleDiary; }
        }
    }
}
