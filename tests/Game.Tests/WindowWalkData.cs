using System;
using System.Collections.Generic;
using System.Reflection;
using ClientData;
using Modules.UI;
using UnityGMClient;

namespace Game.Tests
{
    /// <summary>
    /// The data that a window's callers hand it when they open it (UIManager.ShowUISync's exData),
    /// for the windows that read one, by flag.
    /// </summary>
    static class WindowWalkData
    {
        public static readonly Dictionary<UIFlag, Func<object>> ExData = new Dictionary<UIFlag, Func<object>>
        {
            { UIFlag.ui_achievement_event, () => new Item_t_achievement() },
            { UIFlag.ui_change_name, () => new FriendInfo() },
            { UIFlag.ui_chat_player_board, () => 1u },
            { UIFlag.ui_come_across_res, () => (int)EMeetRes.EMeetRes_BeFriend },
            { UIFlag.ui_express_love, () => 1u },
            { UIFlag.ui_family, () => Nested(typeof(UI_FamilyWnd), "FamilyWndExData", "roleID", 1u) },
            { UIFlag.ui_family_invite, () => false },
            { UIFlag.ui_family_member_card, () => new UIFamilyMemberCardExtendData { member = new ClientFamilyMember { playerInfo = new FamilyMemberInfo() } } },
            { UIFlag.ui_family_send_list, () => new FamilySendListExData() },
            // Opens for a player in a dance group (the server's sync says which).
            { UIFlag.ui_guardian_angle, () => { Common.AppInterface.ClientHandle.DanceGroupHandle.DispatchMsg(new GameMsg_S2C_DanceGroup_SyncInfo { m_nGroupID = 1, m_DanceGroupInfo = { BaseInfo = { m_nGodId = 1 } } }); return null; } },
            { UIFlag.ui_lover_diary, () => Nested(typeof(UI_LoverDiaryWnd), "LoverDiaryExData", "info", new CCoupleInfo(), "diaryInfo", new CoupleDiary(), "roleData", new Dictionary<uint, UI_LoverDiaryWnd.DiaryRoleData>()) },
            { UIFlag.ui_marry_letter, () => new RoomInviterInfo { m_listInfo = { new RoomInviterRoleInfo(), new RoomInviterRoleInfo() } } },
            // Opens when a level-up unlocks a function, as GameLogic.ShowNewFunTipWnd finds.
            { UIFlag.ui_new_fun_tip, () => { NewFunExtendData data = new NewFunExtendData { oldLevel = 1, newLevel = 10 }; Config_t_levellock.Singleton.IsOpenNewFunc(data.oldLevel, data.newLevel, NewFunManager.configList); return data; } },
            // Opens once the notice and its picture have come.
            { UIFlag.ui_notice, () => { ClientNotice.Singleton.textureNotice.Add(new UnityEngine.Texture2D(1, 1)); return null; } },
            { UIFlag.ui_npc_dialog, () => new Item_t_world_npc { f_NpcFunction = "" } },
            { UIFlag.ui_other_player_info_new, () => 1u },
            { UIFlag.ui_report, () => new ChatParam(1u, "", ReportType.InfoReport) },
            { UIFlag.ui_select_friend, () => new UI_SelectFriendWnd.Content() },
            // Opens in a month that runs a monthly activity (the server's reply says which).
            { UIFlag.ui_task_monthly_rewardpreviewwnd, () => { Common.AppInterface.ClientHandle.QuestProcesser.DispatchMsg(new GameMsg_S2C_GetMonthQuestInfoRes { m_nActivityID = 1 }); return null; } },
            { UIFlag.ui_write_love_letter, () => new UI_WriteLoveLetterWnd.Content(1u, ClientCouple.LoveLetterStyle.Normal) },
            { UIFlag.ui_yacht_invitation, () => new PartyInviteInfo() },
        };

        /// <summary>A window's own private data class, with these fields (name, value, ...) set, as its Create builds it.</summary>
        static object Nested(Type wnd, string name, params object[] fields)
        {
            object data = Activator.CreateInstance(wnd.GetNestedType(name, BindingFlags.NonPublic), true);
            for (int i = 0; i < fields.Length; i += 2)
                data.GetType().GetField((string)fields[i]).SetValue(data, fields[i + 1]);
            return data;
        }
    }
}
