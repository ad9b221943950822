// A stand-in for the game's server, written from the client's calls; not the real server. It
// speaks the client's framing with the game's own message classes, keeps accounts and roles in
// memory, and answers account creation, login, role creation and the role data that the client
// needs to enter the world; billing answers unpaid. Requests it does not know are logged and left
// unanswered.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace GameServer
{
    public class GameServer
    {
        public const uint Code_OK = 0;
        public const uint Code_AccountExists = 1;
        public const uint Code_InvalidAccount = 2;
        public const uint Code_NoAccount = 3;
        public const uint Code_WrongPassword = 4;
        public const uint Code_NotLoggedIn = 5;
        public const uint Code_HasRole = 6;
        public const uint Code_RoleNameUsed = 7;
        public const uint Code_EmptyRoleName = 8;
        public const int HeartBeatSeconds = 10;
        public const int Line = 1;

        public class Role
        {
            public uint RoleID;
            public string Name;
            public byte Sex;
            public byte ModelID;
            public ushort Level = 1;
        }

        public class Account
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
        }

        private readonly Dictionary<GameMsgType, MsgMap.MsgConstruct> m_Requests = new Dictionary<GameMsgType, MsgMap.MsgConstruct>();
        private readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private readonly List<Session> m_Sessions = new List<Session>();
        private readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private TcpListener m_Listener;
        private Timer m_HeartBeat;
        private uint m_nNextRoleID = 10001;

        public GameServer(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Requests[GameMsgType.MSG_C2S_CreateAccount] = GameMsg_C2S_CreateAccount.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_Login] = GameMsg_C2S_Login.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_CreateRole] = GameMsg_C2S_CreateRole.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_HeartBeatResponse] = GameMsg_HeartBeatResponse.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_GetGameServersInfo] = GameMsg_C2S_GetGameServersInfo.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_SwitchLine] = GameMsg_C2S_SwitchLine.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_GetChargeInfo] = GameMsg_C2S_GetChargeInfo.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_WorldTour_GetScenePay] = GameMsg_C2S_WorldTour_GetScenePay.CreateMsg;
            m_Requests[GameMsgType.MSG_C2S_WorldTour_CheckPayScene] = GameMsg_C2S_WorldTour_CheckPayScene.CreateMsg;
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
                switch (request.Type)
                {
                    case GameMsgType.MSG_C2S_CreateAccount:
                        CreateAccount(session, (GameMsg_C2S_CreateAccount)request);
                        break;
                    case GameMsgType.MSG_C2S_Login:
                        Login(session, (GameMsg_C2S_Login)request);
                        break;
                    case GameMsgType.MSG_C2S_CreateRole:
                        CreateRole(session, (GameMsg_C2S_CreateRole)request);
                        break;
                    case GameMsgType.MSG_C2S_GetGameServersInfo:
                        GameMsg_S2C_GetGameServersInfoRes lines = new GameMsg_S2C_GetGameServersInfoRes();
                        lines.m_currentLine = Line;
                        lines.m_listGameServersInfo = new CGameServerInfo[] { new CGameServerInfo { m_nLine = Line } };
                        Send(session, lines);
                        break;
                    case GameMsgType.MSG_C2S_SwitchLine:
                        GameMsg_S2C_SwitchLineRes switched = new GameMsg_S2C_SwitchLineRes();
                        int line = ((GameMsg_C2S_SwitchLine)request).m_nLine;
                        switched.m_enumResult = line == Line ? SwitchLineResult.Success : SwitchLineResult.ServerNotExists;
                        switched.m_dstLine = Line;
                        Send(session, switched);
                        break;
                    case GameMsgType.MSG_C2S_GetChargeInfo:
                        // Billing answers unpaid: nothing has ever been charged.
                        Send(session, new GameMsg_S2C_GetChargeInfoRes());
                        break;
                    case GameMsgType.MSG_C2S_WorldTour_GetScenePay:
                        // No ticket can be bought (billing answers unpaid), so no paid scene has one.
                        Send(session, new GameMsg_S2C_WorldTour_GetScenePayRes());
                        break;
                    case GameMsgType.MSG_C2S_WorldTour_CheckPayScene:
                        GameMsg_S2C_WorldTour_CheckPaySceneRes check = new GameMsg_S2C_WorldTour_CheckPaySceneRes();
                        check.m_nSceneID = ((GameMsg_C2S_WorldTour_CheckPayScene)request).m_nSceneID;
                        check.m_nResult = 1;
                        Send(session, check);
                        break;
                }
            }
        }

        private void CreateAccount(Session session, GameMsg_C2S_CreateAccount request)
        {
            GameMsg_S2C_CreateAccountResult res = new GameMsg_S2C_CreateAccountResult();
            if (string.IsNullOrEmpty(request.m_strAccount) || string.IsNullOrEmpty(request.m_arPwd))
            {
                res.m_nMsgCode = Code_InvalidAccount;
            }
            else if (m_Accounts.ContainsKey(request.m_strAccount))
            {
                res.m_nMsgCode = Code_AccountExists;
            }
            else
            {
                m_Accounts[request.m_strAccount] = new Account { Name = request.m_strAccount, Password = request.m_arPwd };
                res.m_nMsgCode = Code_OK;
            }
            Send(session, res);
        }

        /// <summary>
        /// A login with the account's password is answered with code 0, then with the role's data,
        /// or, when the account has no role yet, with the request to create one.
        /// </summary>
        private void Login(Session session, GameMsg_C2S_Login request)
        {
            GameMsg_S2C_LoginResult res = new GameMsg_S2C_LoginResult();
            Account account;
            if (!m_Accounts.TryGetValue(request.m_strAccountName, out account))
            {
                res.m_nMsgCode = Code_NoAccount;
            }
            else if (account.Password != request.m_arPwd)
            {
                res.m_nMsgCode = Code_WrongPassword;
            }
            else
            {
                session.Account = account;
                res.m_nMsgCode = Code_OK;
            }
            Send(session, res);
            if (res.m_nMsgCode == Code_OK)
            {
                if (account.Role != null)
                {
                    SendRoleInfo(session, account.Role);
                }
                else
                {
                    Send(session, new GameMsg_S2C_RequireCreateRole());
                }
            }
        }

        private void CreateRole(Session session, GameMsg_C2S_CreateRole request)
        {
            GameMsg_S2C_CreateRoleResult res = new GameMsg_S2C_CreateRoleResult();
            string name = request.m_strRoleName == null ? "" : request.m_strRoleName.Trim();
            if (session.Account == null)
            {
                res.m_nMsgCode = Code_NotLoggedIn;
            }
            else if (session.Account.Role != null)
            {
                res.m_nMsgCode = Code_HasRole;
            }
            else if (name.Length == 0)
            {
                res.m_nMsgCode = Code_EmptyRoleName;
            }
            else if (RoleNameUsed(name))
            {
                res.m_nMsgCode = Code_RoleNameUsed;
            }
            else
            {
                session.Account.Role = new Role { RoleID = m_nNextRoleID++, Name = name, Sex = request.m_nSex, ModelID = request.m_nModelID };
                res.m_nMsgCode = Code_OK;
            }
            Send(session, res);
            if (res.m_nMsgCode == Code_OK)
            {
                SendRoleInfo(session, session.Account.Role);
            }
        }

        private bool RoleNameUsed(string name)
        {
            foreach (Account account in m_Accounts.Values)
            {
                if (account.Role != null && account.Role.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private void SendRoleInfo(Session session, Role role)
        {
            GameMsg_S2C_RoleInfo info = new GameMsg_S2C_RoleInfo();
            info.m_nRoleID = role.RoleID;
            info.m_strRoleName = role.Name;
            info.m_nSex = role.Sex;
            info.m_nModelID = role.ModelID;
            info.m_nLevel = role.Level;
            info.m_nServerTime = ServerTime();
            Send(session, info);
            // Then what the client keeps of the role from the server's pushes: one outfit, worn
            // and empty; no gifts; the mall's goods (it sells none); and its VIP state (no level,
            // as nothing is paid).
            GameMsg_S2C_SyncClothGroup groups = new GameMsg_S2C_SyncClothGroup();
            groups.m_listGroup.Add(new ClothGroupInfo());
            Send(session, groups);
            Send(session, new GameMSG_S2C_PushPresentInfo());
            Send(session, new GameMsg_S2C_Mall_Sync());
            Send(session, new GameMSG_S2C_UpdateVIPInfo());
        }
    }
}
