/*
 * Routes a TCP connection's connect, receive and disconnect events into the PVP game client.
 * Outcomes become GameMsg objects enqueued on its msgQueue, and received bytes go to the read
 * buffer, which its msgMap handles. Each successful receive starts the next one, so reading goes
 * on until a zero-byte read or an exception resets the socket and posts a disconnect message.
 */
using Network.Core.Component;
using HotFix.Network.Core.Network;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Network.Core.Network
{
    public class PvpTcpConnect : TCPConnect
    {
        protected override void PostDisconnectMsg()
        {
            GameMsgBase msg = new GameMsg_Disconnect();
            CSingleton<CPVPGameClient>.Singleton.msgQueue.Enqueue(msg);
        }

        public override void ConnectCallback( System.IAsyncResult ar )
        {
            if ( !ar.IsCompleted )
            {
                return;
            }
            m_bConnecting = false;
            try
            {
                m_CliSocket.EndConnect( ar );
            } catch ( System.Exception ex )
            {
                CSingleton<CTrace>.Singleton.error( "Connect callback failed. exception = {0}", ex.Message );
                // After a failed EndConnect the socket is reset, and execution still falls through
                // to enqueue a connect message carrying the Connected state at that point.
                ReinitSocket();
            }

            GameMsgBase msg;
            msg = new GameMsg_Connect( m_CliSocket.Connected );
            CSingleton<CPVPGameClient>.Singleton.msgQueue.Enqueue( msg );

            if ( m_CliSocket.Connected )
            {
                CSingleton<CTrace>.Singleton.debug( "connect success" );
                BeginRecv();
            } else
            {
                CSingleton<CTrace>.Singleton.debug( "connect failed" );
            }
        }

        protected override void ReceiveCallback( System.IAsyncResult ar )
        {
            try
            {
                var readbuff = m_Readbuffer;
                int count = m_CliSocket.EndReceive( ar );
                // A zero-byte read means the remote side closed the connection.
                if ( count == 0 )
                {
                    ReinitSocket();
                    PostDisconnectMsg();
                    return;
                }
                // Moves the buffer's data end forward by the bytes just read, so 10 buffered bytes
                // plus 20 received gives 30.
                readbuff.setMaxDataPostion( readbuff.getMaxDataPostion() + count );
                CSingleton<CPVPGameClient>.Singleton.msgMap.HandleMsg( m_Readbuffer );
                m_Readbuffer.Settle();
                // The next receive starts only after this batch has been handled.
                BeginRecv();
            } catch ( System.Exception ex )
            {
                CSingleton<CTrace>.Singleton.error("ReceiveCallback failed. exception = {0}, stack trace = \n{1}", ex.Message, ex.StackTrace);

                ReinitSocket();
                PostDisconnectMsg();
            }
        }
    }
}
