using System;
using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's titles: every row of the title table with the server's record of it, the
    /// requests that wear one or take it off, and the "new title" marks kept in PlayerPrefs.
    /// </summary>
    public partial class ClientHonor
    {
        /// <summary>
        /// Every title, heaviest sort weight first, as the last title sync told.
        /// </summary>
        public List<TitleInfo> TitleList = new List<TitleInfo>();

        /// <summary>
        /// The title row last clicked.
        /// </summary>
        public TitleInfo temp_titleInfo;

        /// <summary>
        /// The style picked in the style picker.
        /// </summary>
        public TitleInfo styleSelection_titleInfo;

        /// <summary>
        /// The row whose equip button was last pressed.
        /// </summary>
        public UI_TitleItemCtrl uI_TitleItemCtrl;

        private static string RoleKey
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString(); }
        }

        /// <summary>
        /// Same rule as the bag's items: the largest whole unit left, or expired.
        /// </summary>
        public static string GetStringOfLeftTime(int expireTime, ref bool overdue)
        {
            return BagWndData_Def.GetStringOfLeftTime(expireTime, ref overdue);
        }

        public static string GetStringDurationTime(int seconds)
        {
            return BagWndData_Def.GetStrValidTime(seconds);
        }

        /// <summary>
        /// The label's height over a plain title's background; the backgrounds of each quality
        /// are art that is not here, so every label sits at the centre.
        /// </summary>
        public float GetTitleLabelOffYByLevel(uint quality)
        {
            return 0f;
        }

        /// <summary>
        /// Whether a title the player has or may activate is still marked new.
        /// </summary>
        public bool HadNewTitle()
        {
            foreach (TitleInfo title in TitleList)
            {
                if (title.TitleStatus != eTitleStatus.NotGot && PlayerPrefs.HasKey(RoleKey + "PlayerNewTitleID" + title.Config.f_TitleID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The title is opened for activation: it leaves the list of titles to activate and
        /// loses its new mark.
        /// </summary>
        public void RefreshCanActiveRedPointList(string titleId)
        {
            List<string> ids = GetPrefsList(RoleKey + "PlayerCanActivateTitleID");
            ids.Remove(titleId);
            PlayerPrefs.SetString(RoleKey + "PlayerCanActivateTitleID", string.Join("|", ids.ToArray()));
            PlayerPrefs.DeleteKey(RoleKey + "PlayerNewTitleID" + titleId);
        }

        public void EquipTitle(ushort titleId)
        {
            GameMsg_C2S_EquipTitle msg = new GameMsg_C2S_EquipTitle();
            msg.m_nTitleID = titleId;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void UnequipTitle()
        {
            EquipTitle(0);
        }

        private static List<string> GetPrefsList(string key)
        {
            return new List<string>(PlayerPrefs.GetString(key, "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// A title had or ready to activate for the first time is marked new; one ready to
        /// activate also joins the list of titles to activate. Listeners hear "RefreshTitleList".
        /// </summary>
        private void OnSyncTitleList(GameMsg_S2C_SyncTitleList msg)
        {
            string role = RoleKey;
            List<string> seen = GetPrefsList(role + "PlayerNewTitleIDDic");
            List<string> canActivate = GetPrefsList(role + "PlayerCanActivateTitleID");
            Dictionary<uint, TitleData> records = new Dictionary<uint, TitleData>();
            foreach (TitleData data in msg.m_listTitle)
            {
                records[data.m_nTitleID] = data;
                string id = data.m_nTitleID.ToString();
                eTitleStatus status = (eTitleStatus)data.m_nStatus;
                if (status != eTitleStatus.NotGot && !seen.Contains(id))
                {
                    seen.Add(id);
                    PlayerPrefs.SetInt(role + "PlayerNewTitleID" + id, 1);
                }
                if (status == eTitleStatus.CanActivate && !canActivate.Contains(id))
                {
                    canActivate.Add(id);
                }
            }
            PlayerPrefs.SetString(role + "PlayerNewTitleIDDic", string.Join("|", seen.ToArray()));
            PlayerPrefs.SetString(role + "PlayerCanActivateTitleID", string.Join("|", canActivate.ToArray()));

            List<TitleInfo> list = new List<TitleInfo>();
            foreach (Item_t_title config in Config_t_title.Singleton.configDic.Values)
            {
                TitleInfo info = new TitleInfo();
                info.Config = config;
                records.TryGetValue(config.f_TitleID, out info.Data);
                list.Add(info);
            }
            list.Sort((a, b) => b.Config.f_SortWeight.CompareTo(a.Config.f_SortWeight));
            TitleList = list;
            Common.Messenger.Messenger.Broadcast("RefreshTitleList");
        }

        partial void RegisterTitleMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncTitleList>(GameMsgType.MSG_S2C_SyncTitleList, GameMsg_S2C_SyncTitleList.CreateMsg, OnSyncTitleList);
        }

        partial void RemoveTitleMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncTitleList>(GameMsgType.MSG_S2C_SyncTitleList, null);
        }

        partial void ClearTitleData()
        {
            TitleList = new List<TitleInfo>();
            temp_titleInfo = null;
            styleSelection_titleInfo = null;
            uI_TitleItemCtrl = null;
        }
    }
}
