// A stand-in for the game's server, written from the client's calls; not the real server. It
// speaks the client's framing with the game's own message classes and keeps its state in memory.
// This file holds the connections, the framing and what the parts share (the roles, their money
// and items); each part's requests are answered in a file of its own (GameServer.<Part>.cs), which
// registers them with On and the pushes that follow the role data with OnRoleData. Requests that
// no part knows are logged and left unanswered.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace GameServer
{
    public partial class GameServer
    {
        public const int HeartBeatSeconds = 10;

        public partial class Role
        {
            public uint RoleID;
            public string Name;
            public byte Sex;
            public byte ModelID;
            public ushort Level = 1;
            public uint Pt;
            public uint Gold;
            public uint Gem;
            // The role's lover, 0 while single: the couple part sets it, the baby and the marriage
            // read it.
            public uint LoverID;
            public readonly List<Item> Items = new List<Item>();
        }

        public partial class Account
        {
            public string Name;
            public string Password;
            public Role Role;
        }

        private class Session
        {
            public Socket Socket;
            public Account Account;
            public NetWriteBuffer WriteBuffer = new NetWriteBuffer();

            public Role Role
            {
                get { return Account == null ? null : Account.Role; }
            }
        }

        private readonly Dictionary<GameMsgType, MsgMap.MsgConstruct> m_Requests = new Dictionary<GameMsgType, MsgMap.MsgConstruct>();
        private readonly Dictionary<GameMsgType, Action<Session, GameMsgBase>> m_Handlers = new Dictionary<GameMsgType, Action<Session, GameMsgBase>>();
        private readonly List<Action<Session, Role>> m_RoleDataPushes = new List<Action<Session, Role>>();
        private readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private readonly List<Session> m_Sessions = new List<Session>();
        private readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private TcpListener m_Listener;
        private Timer m_HeartBeat;
        private long m_nNextItemID = 1;

        public GameServer(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            RegisterLogin();
            RegisterRooms();
            RegisterItems();
            RegisterSocial();
            RegisterGroups();
            RegisterHome();
            RegisterTasks();
            RegisterIdol();
            RegisterBall();
        }

        // The parts, each in its file: GameServer.Login.cs, .Rooms.cs (rooms and the dance),
        // .Items.cs (mall, bag and items), .Social.cs (friends, chat, mail), .Groups.cs (dance
        // group, family, couple, marriage), .Home.cs (baby, spirits, courtyard, aquarium),
        // .Tasks.cs (tasks, achievements, check-in, activities, VIP, parties), .Idol.cs (idol,
        // theatre, constellation, ranks, personal info), .Ball.cs (the dance ball).
        partial void RegisterLogin();
        partial void RegisterRooms();
        partial void RegisterItems();
        partial void RegisterSocial();
        partial void RegisterGroups();
        partial void RegisterHome();
        partial void RegisterTasks();
        partial void RegisterIdol();
        partial void RegisterBall();

        /// <summary>Answers requests of this type with the handler.</summary>
        private void On<T>(GameMsgType type, MsgMap.MsgConstruct construct, Action<Session, T> handler) where T : GameMsgBase
        {
            m_Requests[type] = construct;
            m_Handlers[type] = (session, request) => handler(session, (T)request);
        }

        /// <summary>Sends this after the role data, in the order the parts registered.</summary>
        private void OnRoleData(Action<Session, Role> push)
        {
            m_RoleDataPushes.Add(push);
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer.Accept" }.Start();
            m_HeartBeat = new Timer(SendHeartBeats, null, HeartBeatSeconds * 1000, HeartBeatSeconds * 1000);
        }

        public void Stop()
        {
            m_HeartBeat.Dispose();
            m_Listener.Stop();
            lock (m_Sessions)
            {
                foreach (Session session in m_Sessions)
                {
                    session.Socket.Close();
                }
                m_Sessions.Clear();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = m_Listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session { Socket = socket };
                lock (m_Sessions)
                {
                    m_Sessions.Add(session);
                }
                new Thread(() => ReceiveLoop(session)) { IsBackground = true, Name = "GameServer.Session" }.Start();
            }
        }

        /// <summary>
        /// Reads frames (ushort size counting itself, ushort id, body) and answers each request.
        /// </summary>
        private void ReceiveLoop(Session session)
        {
            NetReadBuffer buffer = new NetReadBuffer();
            try
            {
                while (true)
                {
                    int end = buffer.getMaxDataPostion();
                    int count = session.Socket.Receive(buffer.GetBuffer(), end, buffer.capacity() - end, SocketFlags.None);
                    if (count == 0)
                    {
                        break;
                    }
                    buffer.setMaxDataPostion(end + count);
                    while (buffer.remaining() >= 4)
                    {
                        int start = buffer.getPostion();
                        ushort size = buffer.GetUShort();
                        if (size < 4 || size - 2 > buffer.remaining())
                        {
                            buffer.setPostion(start);
                            break;
                        }
                        GameMsgType type = (GameMsgType)buffer.GetUShort();
                        MsgMap.MsgConstruct construct;
                        if (m_Requests.TryGetValue(type, out construct))
                        {
                            GameMsgBase request = construct();
                            request.SetSize(size);
                            request.decodeMessage(buffer);
                            Handle(session, request);
                        }
                        else
                        {
                            Console.WriteLine("GameServer: no answer for request {0}", type);
                        }
                        buffer.setPostion(start + size);
                    }
                    buffer.Settle();
                }
            }
            catch (Exception ex)
            {
                if (!(ex is SocketException || ex is ObjectDisposedException))
                {
                    Console.WriteLine("GameServer: session failed: " + ex);
                }
            }
            lock (m_Sessions)
            {
                m_Sessions.Remove(session);
            }
            session.Socket.Close();
        }

        private void Send(Session session, GameMsgBase msg)
        {
            lock (session.WriteBuffer)
            {
                session.WriteBuffer.Reset();
                msg.encodeMessage(session.WriteBuffer);
                try
                {
                    session.Socket.Send(session.WriteBuffer.GetBuffer(), 0, session.WriteBuffer.getPostion(), SocketFlags.None);
                }
                catch (Exception)
                {
                }
            }
        }

        private void SendHeartBeats(object state)
        {
            GameMsg_HeartBeatRequest msg = new GameMsg_HeartBeatRequest();
            msg.m_nServerTime = ServerTime();
            lock (m_Sessions)
            {
                foreach (Session session in m_Sessions)
                {
                    if (session.Account != null)
                    {
                        Send(session, msg);
                    }
                }
            }
        }

        private int ServerTime()
        {
            return (int)(DateTime.UtcNow - m_Epoch).TotalSeconds;
        }

        private void Handle(Session session, GameMsgBase request)
        {
            lock (m_Accounts)
            {
                m_Handlers[request.Type](session, request);
            }
        }

        /// <summary>The connection of the role's player, or null when the role is not on.</summary>
        private Session SessionOf(uint roleID)
        {
            lock (m_Sessions)
            {
                return m_Sessions.Find(s => s.Role != null && s.Role.RoleID == roleID);
            }
        }

        /// <summary>Sends to the role's player, when the role is on.</summary>
        private void SendTo(uint roleID, GameMsgBase msg)
        {
            Session session = SessionOf(roleID);
            if (session != null)
            {
                Send(session, msg);
            }
        }

        /// <summary>Sends to every player who has a role on.</summary>
        private void SendToAll(GameMsgBase msg)
        {
            foreach (Session session in m_Sessions.ToArray())
            {
                if (session.Role != null)
                {
                    Send(session, msg);
                }
            }
        }

        /// <summary>Every role the server keeps.</summary>
        private IEnumerable<Role> Roles
        {
            get
            {
                foreach (Account account in m_Accounts.Values)
                {
                    if (account.Role != null)
                    {
                        yield return account.Role;
                    }
                }
            }
        }

        private Role RoleOf(uint roleID)
        {
            foreach (Role role in Roles)
            {
                if (role.RoleID == roleID)
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>The role's data, then what the parts push after it.</summary>
        private void SendRoleData(Session session, Role role)
        {
            SendRoleInfo(session, role);
            foreach (Action<Session, Role> push in m_RoleDataPushes)
            {
                push(session, role);
            }
        }

        private void PushMoney(Session session)
        {
            GameMsg_S2C_UpdateRoleMoney money = new GameMsg_S2C_UpdateRoleMoney();
            money.m_nPtCount = session.Role.Pt;
            money.m_nGoldCount = session.Role.Gold;
            money.m_nGemCount = session.Role.Gem;
            Send(session, money);
        }

        /// <summary>
        /// Takes the cost in the currency from the role's money; false, and nothing taken, when
        /// the role has too little.
        /// </summary>
        private bool Spend(Role role, MallCurrencyType currency, uint cost)
        {
            switch (currency)
            {
                case MallCurrencyType.MallCurrencyType_Gem:
                    if (role.Gem < cost) return false;
                    role.Gem -= cost;
                    return true;
                case MallCurrencyType.MallCurrencyType_Pt:
                    if (role.Pt < cost) return false;
                    role.Pt -= cost;
                    return true;
                case MallCurrencyType.MallCurrencyType_Gold:
                    if (role.Gold < cost) return false;
                    role.Gold -= cost;
                    return true;
            }
            return false;
        }

        /// <summary>Adds the items to the role's stack of the type (a new one if it has none); the
        /// changed stacks go in the update, which the caller sends (to the role's player, if on).</summary>
        private Item AddItem(Role role, uint type, uint count, GameMsg_S2C_Item_Update update)
        {
            Item item = role.Items.Find(i => i.m_nType == type);
            if (item == null)
            {
                item = new Item { m_nID = m_nNextItemID++, m_nType = type, m_nUpdateTime = ServerTime() };
                role.Items.Add(item);
            }
            item.m_nCount += count;
            if (!update.m_setUpdate.Contains(item))
            {
                update.m_setUpdate.Add(item);
            }
            return item;
        }

        /// <summary>Takes count of the role's item; false, and nothing taken, when it holds fewer.
        /// A stack used up is deleted.</summary>
        private bool TakeItem(Role role, long itemID, uint count, GameMsg_S2C_Item_Update update)
        {
            Item item = role.Items.Find(i => i.m_nID == itemID);
            if (item == null || item.m_nCount < count)
            {
                return false;
            }
            item.m_nCount -= count;
            if (item.m_nCount == 0)
            {
                role.Items.Remove(item);
                update.m_setDelete.Add(item.m_nID);
                update.m_setUpdate.Remove(item);
            }
            else if (!update.m_setUpdate.Contains(item))
            {
                update.m_setUpdate.Add(item);
            }
            return true;
        }
    }
}
