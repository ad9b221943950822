namespace UnityGMClient.Network
{
    using System;
    using System.Net.Sockets;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The game server's TCP link. Connecting and receiving run on the socket's own threads; what
    /// they produce (GameMsg_Connect, the decoded replies, GameMsg_Disconnect) is queued in
    /// CGameClient.msgQueue, which the client handle empties on the main thread.
    /// </summary>
    public class TCPConnect
    {
        protected Socket m_CliSocket;
        protected bool m_bConnecting;
        protected NetReadBuffer m_Readbuffer = new NetReadBuffer();
        private NetWriteBuffer m_Writebuffer = new NetWriteBuffer();
        private DateTime m_ConnectStart;

        /// <summary>
        /// How long the last connect took, in milliseconds; the world map reports it once and
        /// clears it.
        /// </summary>
        public static long connetTime;

        public TCPConnect()
        {
            ReinitSocket();
        }

        public bool IsConnected
        {
            get { return m_CliSocket != null && m_CliSocket.Connected; }
        }

        public bool IsConnecting
        {
            get { return m_bConnecting; }
        }

        public void Connect(string ip, int port)
        {
            ReinitSocket();
            m_bConnecting = true;
            m_ConnectStart = DateTime.Now;
            try
            {
                m_CliSocket.BeginConnect(ip, port, ConnectCallback, m_CliSocket);
            }
            catch (Exception ex)
            {
                CSingleton<CTrace>.Singleton.error("Connect {0}:{1} failed. exception = {2}", ip, port, ex.Message);
                m_bConnecting = false;
                ConnectCallbackFailed();
            }
        }

        public void Disconnect()
        {
            m_bConnecting = false;
            ReinitSocket();
        }

        /// <summary>
        /// Closes the socket, if any, and makes a fresh one; the receive buffer starts empty.
        /// </summary>
        protected void ReinitSocket()
        {
            Socket old = m_CliSocket;
            m_CliSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_CliSocket.NoDelay = true;
            m_Readbuffer = new NetReadBuffer();
            if (old != null)
            {
                try
                {
                    old.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private void ConnectCallbackFailed()
        {
            CSingleton<CGameClient>.Singleton.msgQueue.Enqueue(new GameMsg_Connect(false));
        }

        protected virtual void PostDisconnectMsg()
        {
            GameMsgBase msg = new GameMsg_Disconnect();
            CSingleton<CGameClient>.Singleton.msgQueue.Enqueue(msg);
        }

        public virtual void ConnectCallback(IAsyncResult ar)
        {
            if (!ar.IsCompleted || ar.AsyncState != m_CliSocket)
            {
                return;
            }
            m_bConnecting = false;
            try
            {
                m_CliSocket.EndConnect(ar);
            }
            catch (Exception ex)
            {
                CSingleton<CTrace>.Singleton.error("Connect callback failed. exception = {0}", ex.Message);
                ReinitSocket();
            }

            CSingleton<CGameClient>.Singleton.msgQueue.Enqueue(new GameMsg_Connect(m_CliSocket.Connected));
            if (m_CliSocket.Connected)
            {
                connetTime = (long)(DateTime.Now - m_ConnectStart).TotalMilliseconds;
                BeginRecv();
            }
        }

        /// <summary>
        /// Receives after the bytes already held, up to the buffer's end.
        /// </summary>
        protected void BeginRecv()
        {
            Socket socket = m_CliSocket;
            int end = m_Readbuffer.getMaxDataPostion();
            socket.BeginReceive(m_Readbuffer.GetBuffer(), end, m_Readbuffer.capacity() - end, SocketFlags.None, ReceiveCallback, socket);
        }

        protected virtual void ReceiveCallback(IAsyncResult ar)
        {
            if (ar.AsyncState != m_CliSocket)
            {
                // A socket closed by Disconnect or a new Connect ends its last receive here.
                return;
            }
            try
            {
                int count = m_CliSocket.EndReceive(ar);
                if (count == 0)
                {
                    ReinitSocket();
                    PostDisconnectMsg();
                    return;
                }
                m_Readbuffer.setMaxDataPostion(m_Readbuffer.getMaxDataPostion() + count);
                CSingleton<CGameClient>.Singleton.msgMap.HandleMsg(m_Readbuffer);
                m_Readbuffer.Settle();
                BeginRecv();
            }
            catch (Exception ex)
            {
                CSingleton<CTrace>.Singleton.error("ReceiveCallback failed. exception = {0}, stack trace = \n{1}", ex.Message, ex.StackTrace);
                ReinitSocket();
                PostDisconnectMsg();
            }
        }

        /// <summary>
        /// Encodes the message and sends it at once. Returns false when there is no link.
        /// </summary>
        public bool SendMsg(XLuaGameMsgBase msg)
        {
            if (!IsConnected)
            {
                CSingleton<CTrace>.Singleton.warn("SendMsg failed, not connected. msg id = {0}", msg.MsgId);
                return false;
            }
            lock (m_Writebuffer)
            {
                m_Writebuffer.Reset();
                if (!msg.encodeMessage(m_Writebuffer))
                {
                    CSingleton<CTrace>.Singleton.error("Encode message failed. msg id = {0}", msg.MsgId);
                    return false;
                }
                try
                {
                    m_CliSocket.Send(m_Writebuffer.GetBuffer(), 0, m_Writebuffer.getPostion(), SocketFlags.None);
                }
                catch (Exception ex)
                {
                    CSingleton<CTrace>.Singleton.error("Send failed. exception = {0}", ex.Message);
                    return false;
                }
            }
            return true;
        }
    }
}
