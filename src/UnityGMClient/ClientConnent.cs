namespace UnityGMClient
{
    using Common.Messenger;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Connects the client handle to a game server from the screens; the result is broadcast as
    /// BaseEvent.OnConnectRes, which the login windows listen to.
    /// </summary>
    public class ClientConnent : CSingleton<ClientConnent>
    {
        public void Connect(string ip, int port)
        {
            CClientCore.Singleton.Connect(ip, port, OnConnect, null);
        }

        private void OnConnect(GameMsg_Connect msg)
        {
            Messenger<GameMsg_Connect>.Broadcast(BaseEvent.OnConnectRes, msg);
        }
    }
}
