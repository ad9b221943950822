using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The idol throne: this week's champion group, the worship of its members, and the champion's
    /// win streak, which puts a debuff (t_teambattle_debuff) on its next compete.
    /// </summary>
    public partial class ClientIdol
    {
        /// <summary>The throne; null until the server has sent it.</summary>
        public IdolThroneInfo throneInfo;

        private uint m_CurWorshipRoleID;

        public void SendMsgGetThroneChampionInfo()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Idol_GetThroneChampionInfo());
        }

        public void SendMsgWorshipChampion(uint roleId)
        {
            m_CurWorshipRoleID = roleId;
            GameMsg_C2S_Idol_Worship msg = new GameMsg_C2S_Idol_Worship();
            msg.m_nRoleID = roleId;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        private void OnGetThroneChampionInfoRes(GameMsg_S2C_Idol_GetThroneChampionInfoRes msg)
        {
            throneInfo = msg.m_info;
            Messenger.Broadcast("GetThroneChampionInfoRes");
        }

        /// <summary>A worship that went through marks the member worshipped.</summary>
        private void OnWorshipRes(GameMsg_S2C_Idol_WorshipRes msg)
        {
            if (msg.m_nMsgCode == 0 && throneInfo != null)
            {
                IdolThroneBtnsItem member = throneInfo.m_ListIdolThroneBtnsItem.Find(m => m.m_nRoleID == m_CurWorshipRoleID);
                if (member != null)
                {
                    member.m_bWorshiped = true;
                }
            }
            Messenger<GameMsg_S2C_Idol_WorshipRes>.Broadcast("WorshipChampionRes", msg);
        }

        /// <summary>
        /// The debuff row of the champion group's win streak: the row of the most wins the streak
        /// reaches; null for another group or a streak below every row.
        /// </summary>
        private Item_t_teambattle_debuff GetDebuff(uint groupId)
        {
            if (throneInfo == null || throneInfo.m_Status != 1 || throneInfo.m_groupInfo.groupId != groupId || Config_t_teambattle_debuff.Singleton == null)
            {
                return null;
            }
            Item_t_teambattle_debuff found = null;
            foreach (Item_t_teambattle_debuff item in Config_t_teambattle_debuff.Singleton.Array)
            {
                if (item.f_ChampionNum <= throneInfo.m_nWinCount && (found == null || item.f_ChampionNum > found.f_ChampionNum))
                {
                    found = item;
                }
            }
            return found;
        }

        /// <summary>Whether the group carries a win streak's debuff, and its icon.</summary>
        public bool IsConsecutiveWin(uint groupId, ref string debuffSprite)
        {
            Item_t_teambattle_debuff debuff = GetDebuff(groupId);
            if (debuff == null)
            {
                return false;
            }
            debuffSprite = debuff.f_Icon;
            return true;
        }

        /// <summary>Tells the streak and the score discount it brings.</summary>
        public void ShowDebuffTipsUI(uint groupId)
        {
            Item_t_teambattle_debuff debuff = GetDebuff(groupId);
            if (debuff != null)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("IdolDebuffTips"), throneInfo.m_nWinCount, debuff.f_MarkDiscount));
            }
        }
    }
}
