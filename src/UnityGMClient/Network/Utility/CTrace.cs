namespace UnityGMClient.Network.Utility
{
    /// <summary>
    /// The network layer's log: formats its arguments and writes to the engine's log.
    /// </summary>
    public class CTrace : CSingleton<CTrace>
    {
        public void debug(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format(format, args));
        }

        public void info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format(format, args));
        }

        public void warn(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(format, args));
        }

        public void error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
