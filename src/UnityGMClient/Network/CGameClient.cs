namespace UnityGMClient.Network
{
    using System.Collections.Concurrent;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The game server's link, its id-to-message map and the queue of messages received,
    /// which the socket threads fill and CClientCore empties each frame.
    /// </summary>
    public class CGameClient : CSingleton<CGameClient>
    {
        public TCPConnect net = new TCPConnect();
        public MsgMap msgMap = new MsgMap();
        public ConcurrentQueue<XLuaGameMsgBase> msgQueue = new ConcurrentQueue<XLuaGameMsgBase>();
    }
}
