namespace UnityGMClient.Network.Utility
{
    /// <summary>
    /// Lazily created single instance of T, shared by the whole client.
    /// </summary>
    public class CSingleton<T> where T : new()
    {
        private static T s_Instance;
        private static readonly object s_Lock = new object();

        public static T Singleton
        {
            get
            {
                if (s_Instance == null)
                {
                    lock (s_Lock)
                    {
                        if (s_Instance == null)
                        {
                            s_Instance = new T();
                        }
                    }
                }
                return s_Instance;
            }
        }
    }
}
