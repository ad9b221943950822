namespace UnityGMClient
{
    using System;
    using System.Collections.Generic;
    using Common;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The client's handle on the game server (AppInterface.ClientHandle). Each SendMsg method
    /// builds its request, sends it, and hands the matching reply to the callback it was given;
    /// each Reg method sets the callback of a message the server pushes. Update, once a frame,
    /// takes what the link received and dispatches it: the connect notices, the replies that this
    /// class registered, then those that a processor claims.
    /// </summary>
    public class CClientCore : CSingleton<CClientCore>, INetworkModule
    {
        public delegate void MsgCallbackConnect(GameMsg_Connect msg);
        public delegate void MsgCallbackDisconnect(GameMsg_Disconnect msg);

        private MsgCallbackConnect m_ConnectCallback;
        private MsgCallbackDisconnect m_DisconnectCallback;
        private Dictionary<ushort, Action<GameMsgBase>> m_MsgHandlers = new Dictionary<ushort, Action<GameMsgBase>>();
        private List<IMsgProcesser> m_Processers = new List<IMsgProcesser>();

        public CClientCore()
        {
            for (int i = 0; i < m_Processers.Count; ++i)
            {
                m_Processers[i].RegMsgConstruct();
            }
        }

        #region 连接
        public void Connect(string server, int port, MsgCallbackConnect connectAction, MsgCallbackDisconnect disconnectAction)
        {
            m_ConnectCallback = connectAction;
            m_DisconnectCallback = disconnectAction;
            CGameClient.Singleton.net.Connect(server, port);
        }

        public void DisConnect()
        {
            CGameClient.Singleton.net.Disconnect();
        }

        public bool IsConnectGate()
        {
            return CGameClient.Singleton.net.IsConnected;
        }
        #endregion

        #region IModule
        public void Start()
        {
        }

        /// <summary>
        /// Dispatches every message received since the last frame, on the main thread.
        /// </summary>
        public void Update()
        {
            XLuaGameMsgBase msg;
            while (CGameClient.Singleton.msgQueue.TryDequeue(out msg))
            {
                DispatchMsg(msg);
            }
        }

        public void OnGUI()
        {
        }

        public void LateUpdate()
        {
        }
        #endregion

        private void DispatchMsg(XLuaGameMsgBase msg)
        {
            if (msg is GameMsg_Connect)
            {
                if (m_ConnectCallback != null)
                {
                    m_ConnectCallback((GameMsg_Connect)msg);
                }
                return;
            }
            if (msg is GameMsg_Disconnect)
            {
                if (m_DisconnectCallback != null)
                {
                    m_DisconnectCallback((GameMsg_Disconnect)msg);
                }
                return;
            }
            Action<GameMsgBase> handler;
            if (m_MsgHandlers.TryGetValue(msg.MsgId, out handler))
            {
                handler((GameMsgBase)msg);
                return;
            }
            GameMsgBase gameMsg = msg as GameMsgBase;
            for (int i = 0; gameMsg != null && i < m_Processers.Count; ++i)
            {
                if (m_Processers[i].ContainsMsgProcesser(msg.MsgId))
                {
                    m_Processers[i].DispatchMsg(gameMsg);
                    return;
                }
            }
            CSingleton<CTrace>.Singleton.warn("CClientCore ignore msg, msg id = {0}", msg.MsgId);
        }

        /// <summary>
        /// Registers how the reply of type msgType is built and sets (or, with null, clears) its
        /// callback.
        /// </summary>
        public void SetMsgHandler<T>(GameMsgType msgType, MsgMap.MsgConstruct constructer, Action<T> onReturn) where T : GameMsgBase
        {
            CGameClient.Singleton.msgMap.AddMsgConstructer(msgType, constructer);
            if (onReturn == null)
            {
                m_MsgHandlers.Remove((ushort)msgType);
            }
            else
            {
                m_MsgHandlers[(ushort)msgType] = msg => onReturn(msg as T);
            }
        }

        public bool SendMsg(GameMsgBase msg)
        {
            return CGameClient.Singleton.net.SendMsg(msg);
        }

        private void SendMsg<T>(GameMsgBase msg, GameMsgType resType, MsgMap.MsgConstruct constructer, Action<T> onReturn) where T : GameMsgBase
        {
            SetMsgHandler(resType, constructer, onReturn);
            SendMsg(msg);
        }

        #region 登录
        public void SendMsgLoginSystemCreateAccount(GameMsg_C2S_CreateAccount msg, Action<GameMsg_S2C_CreateAccountResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_CreateAccountResult, GameMsg_S2C_CreateAccountResult.CreateMsg, onReturn);
        }

        public void SendMsgLoginSystemReqLogin(GameMsg_C2S_Login msg, Action<GameMsg_S2C_LoginResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_LoginResult, GameMsg_S2C_LoginResult.CreateMsg, onReturn);
        }

        public void SendMsgLoginSystemCreateRole(GameMsg_C2S_CreateRole msg, Action<GameMsg_S2C_CreateRoleResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_CreateRoleResult, GameMsg_S2C_CreateRoleResult.CreateMsg, onReturn);
        }

        /// <summary>
        /// After a login, the server sends either this (no role yet) or the role's data.
        /// </summary>
        public void RegPushMsgRequireCreateRole(Action<GameMsg_S2C_RequireCreateRole> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_RequireCreateRole, GameMsg_S2C_RequireCreateRole.CreateMsg, onReturn);
        }

        public void RegPushMsgRoleInfo(Action<GameMsg_S2C_RoleInfo> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_RoleInfo, GameMsg_S2C_RoleInfo.CreateMsg, onReturn);
        }

        public void RegPushMsgLoginHeartBeatRequest(Action<GameMsg_HeartBeatRequest> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_HeartBeatRequest, GameMsg_HeartBeatRequest.CreateMsg, onReturn);
        }

        public void SendMsgLoginHeartBeatResponse(GameMsg_HeartBeatResponse msg)
        {
            SendMsg(msg);
        }

        public void RemoveAllLoginRegisterMsg()
        {
            m_MsgHandlers.Remove((ushort)GameMsgType.MSG_S2C_HeartBeatRequest);
            m_MsgHandlers.Remove((ushort)GameMsgType.MSG_S2C_RequireCreateRole);
            m_MsgHandlers.Remove((ushort)GameMsgType.MSG_S2C_RoleInfo);
        }

        public void SendMsgGetGameServersInfo(Action<GameMsg_S2C_GetGameServersInfoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetGameServersInfo(), GameMsgType.MSG_S2C_GetGameServersInfoRes, GameMsg_S2C_GetGameServersInfoRes.CreateMsg, onReturn);
        }

        public void SendMsgSwitchLine(int line, Action<GameMsg_S2C_SwitchLineRes> onReturn)
        {
            GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
            msg.m_nLine = line;
            SendMsg(msg, GameMsgType.MSG_S2C_SwitchLineRes, GameMsg_S2C_SwitchLineRes.CreateMsg, onReturn);
        }
        #endregion
    }
}
