/*
 * Keeps the client's login state: it sends login and account-creation requests to the login
 * server, records the outcome, and stores remembered accounts as JSON arrays in PlayerPrefs.
 * RegisterMessage hooks the server heartbeat push and the role-creation event, and RemoveMessage
 * undoes both. A successful login moves the typed account to the front of an in-memory list, but
 * only the role-creation handler writes the mobile list back to PlayerPrefs, and it then refreshes
 * the server line list. SDK login needs SaveSDKInfo to have filled CurrDraritoSDKInfo first;
 * otherwise DraritoSDKLogin sends nothing.
 */
using Common.Messenger;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UnityStandardAssets.CinematicEffects;
using static Drarito.Sdk;

using HotFix;
namespace ClientData
{
    //unisdklogin返回的data
    public class DraritoSDKLoginRes
    {
        public string cuid;//登录成功后返回的user id
        public string cuname;
        public string channelid;//渠道
        public string token;//Token值
        public string email;
        public string idfa;//iTunes定义的广告ID(iOSだけ)
        public string pi;
        /// <summary>
        /// Read by IsVisitor, which calls Equals on it, so it must be non-null before that call.
        /// </summary>
        public string adult;
        public string deviceId;//端末表示ID

        /// <summary>
        /// Returns true only when adult equals the fixed string "5" exactly. It throws
        /// NullReferenceException if adult was never set, because SaveSDKInfo copies the value
        /// unchanged.
        /// </summary>
        public bool IsVisitor()
        {
            return adult.Equals("5");
        }
    }

    /// <summary>
    /// One remembered login entry. Mobile entries fill every field. PC entries set only name and
    /// password, so their serverId, roleId and roleLevel stay 0 and roleName stays null.
    /// </summary>
    public class Account
    {
        public Account()
        {
        }

        public Account(string _name, string _password)
        {
            name = _name;
            password = _password;
        }

        public Account(string _name, string _password, uint _serverId)
        {
            name = _name;
            password = _password;
            serverId = _serverId;
        }

        public Account(string _name, string _password, uint _serverId, ushort roleLevel, string roleName)
        {
            name = _name;
            password = _password;
            serverId = _serverId;
            this.roleLevel = roleLevel;
            this.roleName = roleName;
        }
        
        /// <summary>
        /// Changes only the role fields. The server id is left alone because OnCreateRoleSuc has
        /// already matched the entry on it.
        /// </summary>
        public void UpdateRole(uint roleId, ushort roleLevel, string roleName)
        {
            this.roleId = roleId;
            this.roleLevel = roleLevel;
            this.roleName = roleName;
        }
        public string name;
        public string password;
        public uint serverId;
        public uint roleId;
        public ushort roleLevel;
        public string roleName;
    }

    public class ClientLogin : CSingleton<ClientLogin>, IClentDataProcesser
    {
        /// <summary>
        /// Holds the credentials last passed to DraritoLogin. LoginResultHandle reads them when
        /// saving, and OnCreateRoleSuc reads the name when matching an entry.
        /// </summary>
        private string m_Account = "";
        private string m_Password = "";

        //Datas
        private const string AccountName = "Accounts";
        /// <summary>
        /// Each PlayerPrefs key has its own in-memory cache. In both lists, index 0 is the most
        /// recently used entry.
        /// </summary>
        private const string PcAccountName = "PcAccounts";
        private List<Account> m_AccountsList = new List<Account>();
        private List<Account> m_PcAccountList = new List<Account>();

        /// <summary>
        /// Set by the GetServerLinesInfo reply and by the SwitchLine reply. ServerLines is kept
        /// sorted by m_nLine in ascending order.
        /// </summary>
        public int CurrentLine;
        public CGameServerInfo[] ServerLines;

        /// <summary>
        /// If this is empty when an SDK login is sent, it is filled with the device's unique
        /// identifier and then kept for later logins.
        /// </summary>
        public string adid;
        public DraritoSDKLoginRes CurrDraritoSDKInfo;

        public string StrAccount
        {
            get
            {
                return m_Account;
            }
        }
        public string StrPassword
        {
            get
            {
                return m_Password;
            }
        }

        // uni u sdk 
        public SdkLoginInfCache LoginInfo
        {
            // Both properties wrap instances fetched once from GetInstance when the field
            // initialisers run. The setters replace only this class's reference.
            get { return loginbackInfo; }
            set { loginbackInfo = value;
            }

        }

        public UpdateTokenBack UpdateTokenBack
        {
            get { return _updateTokenBack; }
            set
            {
                _updateTokenBack = value;
            }
        }
        private SdkLoginInfCache loginbackInfo = SdkLoginInfCache.GetInstance();
        private UpdateTokenBack _updateTokenBack = UpdateTokenBack.GetInstance();

        /// <summary>
        /// Moves an existing name to index 0, or inserts a new entry there, so the list stays
        /// most-recent-first with one entry per name. Example: [B, A] after saving A becomes [A,
        /// B]. This changes memory only; PlayerPrefs is updated when OnCreateRoleSuc rewrites the
        /// list.
        /// </summary>
        public void SaveAccount(string _count, string _password, uint serverId)
        {
            Account account = m_AccountsList.Find(p => p.name == _count);
            if (account != null)
            {
                account.password = _password;
                account.serverId = serverId;
                m_AccountsList.Remove(account);
                m_AccountsList.Insert(0, account);
            }
            else
            {
                account = new Account(_count, _password, serverId);
                m_AccountsList.Insert(0, account);
            }
        }

        /// <summary>
        /// Always reloads from PlayerPrefs, which throws away in-memory changes that were not
        /// written, and returns the first (most recent) entry. It returns null when nothing is
        /// stored or the stored array is empty.
        /// </summary>
        public Account GetSavedAccount()
        {
            string jsoningString = PlayerPrefs.GetString(AccountName, "");
            if (!string.IsNullOrEmpty(jsoningString))
            {
                m_AccountsList.Clear();

                JSONArray jsonArray = JSON.Parse(jsoningString).AsArray;
                if (null != jsonArray)
                {
                    for (int i = 0, n = jsonArray.Count; i < n; i++)
                    {
                        uint roleId = 0;
                        uint serverId = 0;
                        ushort roleLevel = 0;
                        // TryParse leaves the value at 0 when a field is missing or not numeric. A
                        // roleLevel above 65535 also fails to parse and loads as 0.
                        uint.TryParse(jsonArray[i]["serverId"].Value, out serverId);
                        uint.TryParse(jsonArray[i]["roleId"].Value, out roleId);
                        ushort.TryParse(jsonArray[i]["roleLevel"].Value, out roleLevel);

                        Account a = new Account(jsonArray[i]["name"].Value.ToString(), jsonArray[i]["password"].Value.ToString(), serverId, roleLevel, jsonArray[i]["roleName"].Value.ToString());
                        a.roleId = roleId;
                        m_AccountsList.Add(a);
                    }
                    if (m_AccountsList.Count > 0)
                    {
                        return m_AccountsList[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads PlayerPrefs only while the cache is empty. Otherwise it returns the live list
        /// itself, which includes entries that SaveAccount added but that are not saved yet, and
        /// callers can change it.
        /// </summary>
        public List<Account> GetSavedAccountList()
        {
            if (m_AccountsList.Count == 0)
            {
                string jsoningString = PlayerPrefs.GetString(AccountName, "");
                if (!string.IsNullOrEmpty(jsoningString))
                {


                    JSONArray jsonArray = JSON.Parse(jsoningString).AsArray;
                    if (null != jsonArray)
                    {
                        for (int i = 0, n = jsonArray.Count; i < n; i++)
                        {
                            uint roleId = 0;
                            uint serverId = 0;
                            ushort roleLevel = 0;
                            uint.TryParse(jsonArray[i]["serverId"].Value, out serverId);
                            uint.TryParse(jsonArray[i]["roleId"].Value, out roleId);
                            ushort.TryParse(jsonArray[i]["roleLevel"].Value, out roleLevel);

                            Account a = new Account(jsonArray[i]["name"].Value.ToString(), jsonArray[i]["password"].Value.ToString(), serverId, roleLevel, jsonArray[i]["roleName"].Value.ToString());
                            a.roleId = roleId;
                            m_AccountsList.Add(a);
                        }
                    }
                }
            }

            return m_AccountsList;
        }

        /// <summary>
        /// Uses the same most-recent-first reordering as SaveAccount, but rewrites the whole PC
        /// list to PlayerPrefs at once, storing only name and password.
        /// </summary>
        public void SavePcAccount(string _count, string _password)
        {
            Account account = m_PcAccountList.Find(p => p.name == _count);
            if (account != null)
            {
                account.password = _password;
                m_PcAccountList.Remove(account);
                m_PcAccountList.Insert(0, account);
            }
            else
            {
                account = new Account(_count, _password);
                m_PcAccountList.Insert(0, account);
            }

            JSONArray jsonarray = new JSONArray();
            for (int i = 0, n = m_PcAccountList.Count; i < n; ++i)
            {
                JSONClass jarray = new JSONClass();
                jarray["name"] = m_PcAccountList[i].name;
                jarray["password"] = m_PcAccountList[i].password;
               
                // Adding with an empty key appends the object as the next array element.
                jsonarray.Add(string.Empty, jarray);
            }
            PlayerPrefs.SetString(PcAccountName, jsonarray.ToString());
        }

        /// <summary>
        /// Reloads the PC list from PlayerPrefs every time and returns its first entry. It returns
        /// null when nothing is stored or the array is empty.
        /// </summary>
        public Account GetPcSavedAccount()
        {
            string jsoningString = PlayerPrefs.GetString(PcAccountName, "");
            if (!string.IsNullOrEmpty(jsoningString))
            {
                m_PcAccountList.Clear();

                JSONArray jsonArray = JSON.Parse(jsoningString).AsArray;
                if (null != jsonArray)
                {
                    for (int i = 0, n = jsonArray.Count; i < n; i++)
                    {
                        Account a = new Account(jsonArray[i]["name"].Value.ToString(), jsonArray[i]["password"].Value.ToString());

                        m_PcAccountList.Add(a);
                    }
                    if (m_PcAccountList.Count > 0)
                    {
                        return m_PcAccountList[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads PlayerPrefs only when the PC cache is empty, and returns the live list.
        /// </summary>
        public List<Account> GetPcSavedAccountList()
        {
            
            if (m_PcAccountList.Count == 0)
            {
                string jsoningString = PlayerPrefs.GetString(PcAccountName, "");
                if (!string.IsNullOrEmpty(jsoningString))
                {

                    JSONArray jsonArray = JSON.Parse(jsoningString).AsArray;
                    if (null != jsonArray)
                    {
                        for (int i = 0, n = jsonArray.Count; i < n; i++)
                        {
                            Account a = new Account(jsonArray[i]["name"].Value.ToString(), jsonArray[i]["password"].Value.ToString());
                            m_PcAccountList.Add(a);
                        }
                    }
                }
            }

            return m_PcAccountList;
        }

        //for MessageHandle
        public void RegisterMessage()
        {
            // Each heartbeat push from the login server is answered in PushMsgHeartBeatHandle.
            Common.AppInterface.ClientHandle.RegPushMsgLoginHeartBeatRequest(PushMsgHeartBeatHandle);

            // OnCreateRoleSuc is the only place that writes the mobile account list to
            // PlayerPrefs.
            Messenger.AddListener("OnCreateRoleSuc", OnCreateRoleSuc);
        }

        public void RemoveMessage()
        {
            // Removes every login-system registration on ClientHandle, not just the heartbeat
            // handler added above.
            Common.AppInterface.ClientHandle.RemoveAllLoginRegisterMsg();
            Messenger.RemoveListener("OnCreateRoleSuc", OnCreateRoleSuc);
        }
        public void ClearData()
        {
            // Resets only the logged-in flag. Account lists, SDK info and line data are kept.
            GameDefineAot.IsLogined = false;
        }
        public void Update()
        {
        }

        // debug 測試用---------------------------------------------

        public void DraritoLogin(string account, string password)
        {
            // Stores the credentials for LoginResultHandle before sending. The request carries an
            // MD5 hash of the password, PID 1, and empty device id, email and idfa. The wait
            // indicator stays on until the reply handler hides it.
            m_Account = account;
            m_Password = password;

            GameMsg_C2S_Login msg = new GameMsg_C2S_Login();
            msg.m_nPID = 1;
            msg.m_strAccountName = account;
            msg.m_arPwd = XQMD5.getMd5Hash(password);
            msg.m_strDeviceId = "";
            msg.m_email = "";
            msg.m_idfa = "";

            Common.AppInterface.ClientHandle.SendMsgLoginSystemReqLogin(msg, LoginResultHandle);

            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// sdk登录
        /// </summary>
        public void DraritoSDKLogin()
        {
            if (CurrDraritoSDKInfo != null)
            {
                GameMsg_C2S_Login msg = new GameMsg_C2S_Login();
                msg.m_nLine = 0;
                // ushort.Parse throws if channelid is null, not numeric or above 65535, and in
                // that case nothing is sent.
                msg.m_nPID = ushort.Parse(CurrDraritoSDKInfo.channelid);//渠道
                msg.m_nPUID = CurrDraritoSDKInfo.cuid;
                msg.m_strAccountName = CurrDraritoSDKInfo.cuname;
                msg.m_strToken = CurrDraritoSDKInfo.token;
                // The password field is filled from a hash of a constant, not from user input.
                msg.m_arPwd = XQMD5.getMd5Hash("XXXXXXX");
                // The SDK's own deviceId is not used here; adid falls back to this system
                // identifier instead.
                string deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
                if (string.IsNullOrEmpty(adid))
                {
                    adid = deviceId;
                }
                msg.m_strDeviceId = adid;
                // A null email or idfa is sent as an empty string.
                msg.m_email = string.IsNullOrEmpty(CurrDraritoSDKInfo.email) ? "" : CurrDraritoSDKInfo.email;
			    msg.m_idfa = string.IsNullOrEmpty(CurrDraritoSDKInfo.idfa) ? "" : CurrDraritoSDKInfo.idfa;
                UnityEngine.Debug.Log("=msg.m_idfa==>" + msg.m_idfa + "=msg.m_idfa==>" + msg.m_idfa);

                Common.AppInterface.ClientHandle.SendMsgLoginSystemReqLogin(msg, LoginResultHandle);

                UIMessageMgr.ShowMsgWait(true);
            }
        }

        /// <summary>
        /// A result code of 0 means success. The account is saved under the currently selected
        /// server and the logged-in flag is set before the broadcast, so listeners can rely on
        /// both. Any other code is passed to listeners unchanged.
        /// </summary>
        private void LoginResultHandle(GameMsg_S2C_LoginResult msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                SaveAccount(m_Account, m_Password, ClientServer.Singleton.GetSelectServer().id);
                GameDefineAot.IsLogined = true;
            }

            UIMessageMgr.ShowMsgWait(false);

            Messenger<uint>.Broadcast(Str_OnLoginResHandle, msg.m_nMsgCode);
            if (msg.m_nMsgCode == 0)
            {
                // Reset to 0 after every successful login, once listeners have been notified.
                PlayerPrefs.SetInt("ChatTipsOnce", 0);
            }
        }

        /// <summary>
        /// Sends the MD5 hash instead of the password. The result reaches others only through the
        /// Str_OnCreateAccountResHandle broadcast; nothing is saved locally.
        /// </summary>
        public void DraritoCreateAccount(string account, string password)
        {
            GameMsg_C2S_CreateAccount msg = new GameMsg_C2S_CreateAccount();
            msg.m_strAccount = account;
            msg.m_arPwd = XQMD5.getMd5Hash(password);
            Common.AppInterface.ClientHandle.SendMsgLoginSystemCreateAccount(msg, CreateAccountHandle);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void CreateAccountHandle(GameMsg_S2C_CreateAccountResult msg)
        {
            // Listeners receive a success flag (code == 0) and the code as text. Example: code 3
            // gives (false, "3").
            Messenger<bool, string>.Broadcast(Str_OnCreateAccountResHandle, msg.m_nMsgCode == 0, msg.m_nMsgCode.ToString());

            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Records the server time from each push and replies at once. A PVP ping is also sent, but
        /// only while the PVP client connection is up.
        /// </summary>
        private void PushMsgHeartBeatHandle(GameMsg_HeartBeatRequest msg)
        {
            ClientPlayer.Singleton.SavedServerTime = msg.m_nServerTime;

            SendHeartBeat();
            if (HotFix.Network.Core.Network.CPVPGameClient.Singleton.net.IsConnected)
            {
                SendPVPHeartBeat();
            }
        }

        private void SendPVPHeartBeat()
        {
            GameMsg_MSG_C2P_PVP_Ping msg = new GameMsg_MSG_C2P_PVP_Ping();
            Common.AppInterface.PVPClientHandle.SendMsgLoginHeartBeatResponse(msg);
        }

        private void SendHeartBeat()
        {
            GameMsg_HeartBeatResponse msg = new GameMsg_HeartBeatResponse();
            Common.AppInterface.ClientHandle.SendMsgLoginHeartBeatResponse(msg);
        }

        public bool IsDirectEnterGame { get; set; }

        /// <summary>
        /// Copies field by field into one kept instance instead of holding the caller's object, so
        /// later changes to data have no effect here. With null data, it creates an empty instance
        /// if none exists; otherwise it keeps the old values.
        /// </summary>
        public void SaveSDKInfo(DraritoSDKLoginRes data)
        {
            if (CurrDraritoSDKInfo == null)
                CurrDraritoSDKInfo = new DraritoSDKLoginRes();
            if (data != null)
            {
                CurrDraritoSDKInfo.cuid = data.cuid;
                CurrDraritoSDKInfo.cuname = data.cuname;
                CurrDraritoSDKInfo.channelid = data.channelid;
                CurrDraritoSDKInfo.token = data.token;
                CurrDraritoSDKInfo.email = data.email;
                CurrDraritoSDKInfo.idfa = data.idfa;
                CurrDraritoSDKInfo.pi = data.pi;
                CurrDraritoSDKInfo.adult = data.adult;
                CurrDraritoSDKInfo.deviceId = data.deviceId;
            }
        }

		/// <summary>
		/// Messenger event names. Listeners must register with these exact strings.
		/// </summary>
		public const string Str_OnLoginResHandle = "OnLoginRes";
        public const string Str_OnCreateAccountResHandle = "OnCreateAccountRes";


        /// <summary>
        /// Updates the role fields of the matching entry, then rewrites the whole mobile list to
        /// PlayerPrefs even when no entry matched, and finally asks for server line info.
        /// </summary>
        private void OnCreateRoleSuc()
        {
            RoleInfoData roleInfo = ClientPlayer.Singleton.RoleInfo;

            // An entry matches only if both the server id and the last typed account name match,
            // so the same name saved under a different server is left alone.
            Account account = m_AccountsList.Find(p => p.serverId == roleInfo.SereverID && p.name == m_Account);
            if (account != null)
            {
                account.UpdateRole(roleInfo.RoleID, roleInfo.Level, roleInfo.RoleName);
            }

            //更新存储数据
            JSONArray jsonarray = new JSONArray();
            for (int i = 0, n = m_AccountsList.Count; i < n; ++i)
            {
                JSONClass jarray = new JSONClass();
                jarray["name"] = m_AccountsList[i].name;
                jarray["password"] = m_AccountsList[i].password;
                // Numbers are stored as strings and read back with TryParse in GetSavedAccount and
                // GetSavedAccountList.
                jarray["serverId"] = m_AccountsList[i].serverId.ToString();
                jarray["roleLevel"] = m_AccountsList[i].roleLevel.ToString();
                jarray["roleName"] = m_AccountsList[i].roleName;
                jarray["roleId"] = m_AccountsList[i].roleId.ToString();
                jsonarray.Add(string.Empty, jarray);
            }
            PlayerPrefs.SetString(AccountName, jsonarray.ToString());

            GetServerLinesInfo();
        }

        public void GetServerLinesInfo(Action onRet = null)
        {
            Common.AppInterface.ClientHandle.SendMsgGetGameServersInfo((r) =>
            {
                CurrentLine = r.m_currentLine;
                ServerLines = r.m_listGameServersInfo;
                Array.Sort(ServerLines, delegate (CGameServerInfo a, CGameServerInfo b)
                {
                    // The difference is negative when a's line is lower, so lower lines sort
                    // first.
                    return a.m_nLine - b.m_nLine;
                });
                Messenger.Broadcast("OnGetServerLineInfo");
                if (onRet != null)
                    onRet();
            });
        }

        /// <summary>
        /// CurrentLine takes the reply's m_dstLine whatever the result enum says. onRet receives
        /// only that result.
        /// </summary>
        public void SwitchLine(int line, Action<SwitchLineResult> onRet)
        {
            Common.AppInterface.ClientHandle.SendMsgSwitchLine(line, (r) =>
            {
                CurrentLine = r.m_dstLine;
                if (onRet != null)
                    onRet(r.m_enumResult);
            });
        }
    }
}
