// A stand-in for the game's server (see GameServer.cs): accounts, login, role creation, the role
// data, the server's lines and the charge information (billing answers unpaid).
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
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
        public const int Line = 1;
        private uint m_nNextRoleID = 10001;

        partial void RegisterLogin()
        {
            On<GameMsg_C2S_CreateAccount>(GameMsgType.MSG_C2S_CreateAccount, GameMsg_C2S_CreateAccount.CreateMsg, CreateAccount);
            On<GameMsg_C2S_Login>(GameMsgType.MSG_C2S_Login, GameMsg_C2S_Login.CreateMsg, Login);
            On<GameMsg_C2S_CreateRole>(GameMsgType.MSG_C2S_CreateRole, GameMsg_C2S_CreateRole.CreateMsg, CreateRole);
            On<GameMsg_HeartBeatResponse>(GameMsgType.MSG_C2S_HeartBeatResponse, GameMsg_HeartBeatResponse.CreateMsg, (session, request) => { });
            On<GameMsg_C2S_GetGameServersInfo>(GameMsgType.MSG_C2S_GetGameServersInfo, GameMsg_C2S_GetGameServersInfo.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetGameServersInfoRes lines = new GameMsg_S2C_GetGameServersInfoRes();
                lines.m_currentLine = Line;
                lines.m_listGameServersInfo = new CGameServerInfo[] { new CGameServerInfo { m_nLine = Line } };
                Send(session, lines);
            });
            On<GameMsg_C2S_SwitchLine>(GameMsgType.MSG_C2S_SwitchLine, GameMsg_C2S_SwitchLine.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_SwitchLineRes switched = new GameMsg_S2C_SwitchLineRes();
                switched.m_enumResult = request.m_nLine == Line ? SwitchLineResult.Success : SwitchLineResult.ServerNotExists;
                switched.m_dstLine = Line;
                Send(session, switched);
            });
            // Billing answers unpaid: nothing has ever been charged.
            On<GameMsg_C2S_GetChargeInfo>(GameMsgType.MSG_C2S_GetChargeInfo, GameMsg_C2S_GetChargeInfo.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_GetChargeInfoRes()));
            // No ticket can be bought (billing answers unpaid), so no paid scene has one.
            On<GameMsg_C2S_WorldTour_GetScenePay>(GameMsgType.MSG_C2S_WorldTour_GetScenePay, GameMsg_C2S_WorldTour_GetScenePay.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_WorldTour_GetScenePayRes()));
            On<GameMsg_C2S_WorldTour_CheckPayScene>(GameMsgType.MSG_C2S_WorldTour_CheckPayScene, GameMsg_C2S_WorldTour_CheckPayScene.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_WorldTour_CheckPaySceneRes check = new GameMsg_S2C_WorldTour_CheckPaySceneRes();
                check.m_nSceneID = request.m_nSceneID;
                check.m_nResult = 1;
                Send(session, check);
            });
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
                    SendRoleData(session, account.Role);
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
                SendRoleData(session, session.Account.Role);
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
            info.m_nPtCount = role.Pt;
            info.m_nGoldCount = role.Gold;
            info.m_nGemCount = role.Gem;
            info.m_nServerTime = ServerTime();
            Send(session, info);
        }
    }
}
