using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A second player for the jobs between two players, as the engine's scene holds one client:
    /// the test speaks for it, with the game's own message classes on a connection of its own to
    /// the server stand-in. It registers, logs in and makes its role as the client does.
    /// </summary>
    public sealed class OtherPlayer : IDisposable
    {
        static Dictionary<GameMsgType, Type> s_Messages;
        readonly Socket m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        readonly NetReadBuffer m_Read = new NetReadBuffer();
        readonly NetWriteBuffer m_Write = new NetWriteBuffer();
        readonly List<GameMsgBase> m_Received = new List<GameMsgBase>();
        public readonly GameMsg_S2C_RoleInfo Role;

        public OtherPlayer(int port, string account, string roleName, byte sex = (byte)Sex_Type.Girl)
        {
            if (s_Messages == null)
            {
                s_Messages = new Dictionary<GameMsgType, Type>();
                foreach (Type type in typeof(GameMsgBase).Assembly.GetTypes())
                    if (typeof(GameMsgBase).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                        s_Messages[((GameMsgBase)Activator.CreateInstance(type)).Type] = type;
            }
            m_Socket.Connect("127.0.0.1", port);
            Send(new GameMsg_C2S_CreateAccount { m_strAccount = account, m_arPwd = "secret01" });
            Assert.Equal(GameServer.GameServer.Code_OK, Expect<GameMsg_S2C_CreateAccountResult>().m_nMsgCode);
            Send(new GameMsg_C2S_Login { m_strAccountName = account, m_arPwd = "secret01" });
            Expect<GameMsg_S2C_RequireCreateRole>();
            Send(new GameMsg_C2S_CreateRole { m_strRoleName = roleName, m_nSex = sex });
            Role = Expect<GameMsg_S2C_RoleInfo>();
        }

        public void Send(GameMsgBase msg)
        {
            m_Write.Reset();
            msg.encodeMessage(m_Write);
            m_Socket.Send(m_Write.GetBuffer(), 0, m_Write.getPostion(), SocketFlags.None);
        }

        /// <summary>The first message of the type that came and was not taken yet (that matches,
        /// if a match is given), waiting up to 10 s for it.</summary>
        public T Expect<T>(Func<T, bool> match = null) where T : GameMsgBase
        {
            // The server's heartbeats keep coming, so the wait is bounded as a whole.
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                GameMsgBase found = m_Received.Find(m => m is T && (match == null || match((T)m)));
                if (found != null)
                {
                    m_Received.Remove(found);
                    return (T)found;
                }
                Assert.True(clock.ElapsedMilliseconds < 10000, "no " + typeof(T).Name + " came");
                m_Socket.ReceiveTimeout = (int)Math.Max(1, 10000 - clock.ElapsedMilliseconds);
                Receive();
            }
        }

        /// <summary>Reads what the server sent (ushort size counting itself, ushort id, body).</summary>
        void Receive()
        {
            int end = m_Read.getMaxDataPostion();
            int count = m_Socket.Receive(m_Read.GetBuffer(), end, m_Read.capacity() - end, SocketFlags.None);
            Assert.True(count > 0, "the server closed the connection");
            m_Read.setMaxDataPostion(end + count);
            while (m_Read.remaining() >= 4)
            {
                int start = m_Read.getPostion();
                ushort size = m_Read.GetUShort();
                if (size - 2 > m_Read.remaining())
                {
                    m_Read.setPostion(start);
                    break;
                }
                Type type;
                if (s_Messages.TryGetValue((GameMsgType)m_Read.GetUShort(), out type))
                {
                    GameMsgBase msg = (GameMsgBase)Activator.CreateInstance(type);
                    msg.SetSize(size);
                    msg.decodeMessage(m_Read);
                    m_Received.Add(msg);
                }
                m_Read.setPostion(start + size);
            }
            m_Read.Settle();
        }

        public void Dispose()
        {
            m_Socket.Close();
        }
    }
}
