namespace ClientData
{
    /// <summary>
    /// One entry of the server list: where the client connects, the billing server it hands to
    /// the SDK, the list's badge text and the server's state.
    /// </summary>
    public class ServerData
    {
        /// <summary>
        /// serverStatus of a server under maintenance, which can't be logged in; an entry with no
        /// status is open.
        /// </summary>
        public const int StatusMaintain = 3;

        public uint id;
        public string name;
        public string ip;
        public int port;
        public string bserver;
        public string label;
        public int serverStatus;
    }
}
