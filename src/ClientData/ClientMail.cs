/*
 * Caches the player's mail on the client, keyed by mail id, and keeps it in step with server
 * pushes and request replies. Sync and receive pushes add mail. Open, claim and delete requests
 * each show a wait indicator and send a message; their reply handler updates the cache, hides the
 * indicator and broadcasts a result event. Open and claim share one stored target id, and delete
 * stores its id list, so each reply handler works on the value saved by the latest matching
 * request. MailEvent fires once for each mail changed, and a successful line switch clears the
 * cache.
 */
using Common.Messenger;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    public class ClientMail : CSingleton<ClientMail>, IClentDataProcesser
    {
        public const string Str_OnMailReceiveNew = "OnMailReceiveNew";
        public const string Str_OnMailClicked = "OnMailClicked";
        public const string Str_OnMailOpenRes = "OnMailOpenRes";
        public const string Str_OnMailDeleteRes = "OnMailDeleteRes";
        public const string Str_OnMailGetItemRes = "OnMailGetItemRes";
        public const string Str_OnMailGetAllRes = "OnMailGetAllRes";

        private Dictionary<long, ClientMailData> m_DicMail = new Dictionary<long, ClientMailData>();
        private List<long> m_TempDelID;

        /// <summary>
        /// Negates CompareTo so that later SendTime values sort first. Example: times 5 and 9 give
        /// the order 9, 5.
        /// </summary>
        public int SortByTime(ClientMailData a, ClientMailData b)
        {
            return -a.SendTime.CompareTo(b.SendTime);
        }

        /// <summary>
        /// This class only ever sets it to true: when a synced mail is unread or has unclaimed
        /// items, and on every receive push. Clearing it is left to callers of the setter.
        /// </summary>
        private bool m_IsGetNewMail;
        public bool IsGetNewMail
        {
            get { return m_IsGetNewMail; }
            set { m_IsGetNewMail = value; }
        }

        /// <summary>
        /// Builds and sorts a new list on every read. Callers can change it without touching the
        /// cache, but each read allocates.
        /// </summary>
        public List<ClientMailData> ListMailData
        {
            get
            {
                List<ClientMailData> list = new List<ClientMailData>(m_DicMail.Values);
                list.Sort(SortByTime);
                return list;
            }
        }

        /// <summary>
        /// Returns null for an id that is not cached.
        /// </summary>
        public ClientMailData GetMail(long mailID)
        {
            if (m_DicMail.ContainsKey(mailID))
            {
                return m_DicMail[mailID];
            }
            return null;
        }

        /// <summary>
        /// Called with false after each single change to the cache. A batch reply calls it once for
        /// each mail it affects.
        /// </summary>
        public Action<bool> MailEvent;

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsg_Mail_Sync(
                    new Action<object>(OnPushMsgMailSync)
                    );
            Common.AppInterface.ClientHandle.RegPushMsg_Mail_Receive(
                    new Action<object>(OnPushMsgMailReceive)
                    );
            // A successful line switch drops all cached mail through ClearData.
            Messenger.AddListener("SwitchLineSuccess", ClearData);
        }
        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RemoveAllMailRegisterMsg();
            Messenger.RemoveListener("SwitchLineSuccess", ClearData);
        }
        /// <summary>
        /// Leaves m_IsGetNewMail unchanged and drops the pending delete list.
        /// </summary>
        public void ClearData()
        {
            if(m_TempDelID!=null)
                m_TempDelID.Clear();
            m_TempDelID = null;

            if(m_DicMail!=null)
                m_DicMail.Clear();
        }
        public void Update()
        {

        }

        /// <summary>
        /// Adds each mail that is not cached yet. A duplicate id is logged, and the cached copy is
        /// kept.
        /// </summary>
        private void OnPushMsgMailSync(object param)
        {
            GameMsg_S2C_Mail_Sync msg = param as GameMsg_S2C_Mail_Sync;
            for (int i = 0, count = msg.list.Count; i < count; ++i)
            {
                if (!m_DicMail.ContainsKey(msg.list[i].m_nID))
                {
                    ClientMailData data = new ClientMailData(msg.list[i]);

                    m_DicMail.Add(data.MailID, data);
                    if (MailEvent != null)
                    {
                        MailEvent(false);
                    }

                    // Example: a read mail with an unclaimed attachment still raises the flag.
                    if (!data.IsRead || ((data.HasItem) && !data.IsGetItem))
                    {
                        m_IsGetNewMail = true;
                    }
                }
                else
                {
                    Debug.LogError("SerializeMail error, have same MailID: " + msg.list[i].m_nID.ToString());
                }
            }
        }

        /// <summary>
        /// Raises the new-mail flag and broadcasts the id even when the mail was a duplicate and
        /// was not added.
        /// </summary>
        private void OnPushMsgMailReceive(object param)
        {
            m_IsGetNewMail = true;

            GameMsg_S2C_Mail_Receive msg = param as GameMsg_S2C_Mail_Receive;
            if (!m_DicMail.ContainsKey(msg.m_mail.m_nID))
            {
                ClientMailData data = new ClientMailData(msg.m_mail);
                m_DicMail.Add(data.MailID, data);
                if (MailEvent != null)
                {
                    MailEvent(false);
                }
            }
            else
            {
                Debug.LogError("ReceiveNewMail error, have same MailID: " + msg.m_mail.m_nID.ToString());
            }

            // Listeners receive only the id, and can fetch the data through GetMail.
            Messenger<long>.Broadcast(Str_OnMailReceiveNew, msg.m_mail.m_nID);
        }

        /// <summary>
        /// Stores the target id in changeMailID, because the reply handler reads the target from
        /// there.
        /// </summary>
        public void SendMsgMailOpen(long mailID)
        {
            UIMessageMgr.ShowMsgWait(true);
            changeMailID = mailID;

            GameMsg_C2S_Mail_Read msg = new GameMsg_C2S_Mail_Read();
            msg.m_nID = mailID;
            Common.AppInterface.ClientHandle.SendMsg_Mail_Read(msg, new Action<object>(this.OnMailOpenResHandle));
        }

        private void OnMailOpenResHandle(object param)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Mail_ReadRes msg = param as GameMsg_S2C_Mail_ReadRes;
            if (msg.m_nMsgCode == 0)
            {
                // If the mail has left the cache by now, for example through ClearData, only the
                // broadcast happens.
                if (m_DicMail.ContainsKey(changeMailID))
                {
                    m_DicMail[changeMailID].IsRead = true;
                    if (MailEvent != null)
                    {
                        MailEvent(false);
                    }
                }
            }
            else
            {
                // On failure, the numeric code is used as the localisation key for the message
                // shown.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
            }

            Messenger<bool>.Broadcast(Str_OnMailOpenRes, msg.m_nMsgCode == 0);
        }

        /// <summary>
        /// Shared by the open and claim-item requests; each overwrites it when sent.
        /// </summary>
        private long changeMailID;
        /// <summary>
        /// Works like SendMsgMailOpen, but the reply marks items as claimed instead of marking the
        /// mail as read.
        /// </summary>
        public void SendMsgMailGetItem(long mailID)
        {
            UIMessageMgr.ShowMsgWait(true);
            changeMailID = mailID;

            GameMsg_C2S_Mail_GetItem msg = new GameMsg_C2S_Mail_GetItem();
            msg.m_nID = mailID;
            Common.AppInterface.ClientHandle.SendMsg_Mail_GetItem(msg, new Action<object>(this.OnMailGetItemResHandle));
        }

        private void OnMailGetItemResHandle(object param)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Mail_GetItemRes msg = param as GameMsg_S2C_Mail_GetItemRes;
            if (msg.m_nMsgCode == 0)
            {
                if (m_DicMail.ContainsKey(changeMailID))
                {
                    m_DicMail[changeMailID].IsGetItem = true;
                    if (MailEvent != null)
                    {
                        MailEvent(false);
                    }
                }
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
            }

            // The id is broadcast on failure too, so listeners know which mail the result is for.
            Messenger<bool, long>.Broadcast(Str_OnMailGetItemRes, msg.m_nMsgCode == 0, changeMailID);
        }

        public void SendMsgMailGetAll()
        {
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Mail_GetAllItems msg = new GameMsg_C2S_Mail_GetAllItems();
            Common.AppInterface.ClientHandle.SendMsg_Mail_GetAllItems(msg, new Action<object>(this.OnMailGetAllResHandle));
        }

        /// <summary>
        /// Marks each id in the reply as claimed and skips ids that are not cached. No result code
        /// is checked; the listed ids are the result.
        /// </summary>
        private void OnMailGetAllResHandle(object param)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Mail_GetAllItemsRes msg = param as GameMsg_S2C_Mail_GetAllItemsRes;
            for (int i = 0, count = msg.m_listIDs.Count; i < count; ++i)
            {
                if (m_DicMail.ContainsKey(msg.m_listIDs[i]))
                {
                    m_DicMail[msg.m_listIDs[i]].IsGetItem = true;
                    if (MailEvent != null)
                    {
                        MailEvent(false);
                    }
                }
            }

            Messenger<List<long>>.Broadcast(Str_OnMailGetAllRes, msg.m_listIDs);
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy. After a successful delete the handler clears
        /// it, so the caller's list ends up empty.
        /// </summary>
        public void SendMsgMailDelete(List<long> mailID)
        {
            UIMessageMgr.ShowMsgWait(true);
            m_TempDelID = mailID;

            GameMsg_C2S_Mail_Delete msg = new GameMsg_C2S_Mail_Delete();
            msg.m_listIDs = mailID;
            Common.AppInterface.ClientHandle.SendMsg_Mail_Delete(msg, new Action<object>(this.OnMailDeleteResHandle));
        }

        /// <summary>
        /// Picks mail that needs nothing more: read with no items, or with items already claimed.
        /// An unread mail whose items were claimed qualifies; a read mail with unclaimed items does
        /// not. When nothing qualifies, nothing is sent and no wait indicator appears.
        /// </summary>
        public void SendMsgMailDeleteAll()
        {
            List<long> allMailID = new List<long>();
            foreach (ClientMailData mail in m_DicMail.Values)
            {
                if ((mail.IsRead && !mail.HasItem) || (mail.HasItem && mail.IsGetItem))
                {
                    allMailID.Add(mail.MailID);
                }
            }

            if (allMailID.Count > 0)
            {
                SendMsgMailDelete(allMailID);
            }
        }

        /// <summary>
        /// On failure, both the cache and the pending id list stay as they were.
        /// </summary>
        private void OnMailDeleteResHandle(object param)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Mail_DeleteRes msg = param as GameMsg_S2C_Mail_DeleteRes;
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
            }
            else
            {
                for (int i = 0; i < m_TempDelID.Count; ++i)
                {
                    if (m_DicMail.ContainsKey(m_TempDelID[i]))
                    {
                        m_DicMail.Remove(m_TempDelID[i]);
                        if (MailEvent != null)
                        {
                            MailEvent(false);
                        }
                    }
                }
                m_TempDelID.Clear();

            }

            Messenger<bool>.Broadcast(Str_OnMailDeleteRes, msg.m_nMsgCode == 0);
        }
        /// <summary>
        /// Returns true at the first mail that is unread or has unclaimed items, the same test the
        /// sync handler uses for the new-mail flag. An empty cache gives false.
        /// </summary>
        public bool ShowRedPoint()
        {
            foreach (KeyValuePair<long, ClientMailData> pair in m_DicMail)
            {
                bool hasUnclaimedItem = pair.Value.HasItem && !pair.Value.IsGetItem;
                bool isUnread = !pair.Value.IsRead;
                if (hasUnclaimedItem || isUnread)
                    return true;
            }
            return false;
        }
    }
}
