using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The playoff bracket's group icons, one array a round (16, 8, 4 and 2 seats, and the
    /// champion's). A seat's opponent is the other seat of its pair (0-1, 2-3, ...) in the same
    /// round.
    /// </summary>
    public class UI_IdolCompeteGroupIconManager : MonoBehaviour
    {
        [SerializeField] private UI_IdolGroupIconItem[] m_icons16;
        [SerializeField] private UI_IdolGroupIconItem[] m_icons8;
        [SerializeField] private UI_IdolGroupIconItem[] m_icons4;
        [SerializeField] private UI_IdolGroupIconItem[] m_icons2;
        [SerializeField] private UI_IdolGroupIconItem m_icon1;

        public void SetGroupIcon_16(int index, ClientIdolPlayoffGroupInfo info)
        {
            SetGroupIcon(m_icons16, index, info);
        }

        public void SetGroupIcon_8(int index, ClientIdolPlayoffGroupInfo info)
        {
            SetGroupIcon(m_icons8, index, info);
        }

        public void SetGroupIcon_4(int index, ClientIdolPlayoffGroupInfo info)
        {
            SetGroupIcon(m_icons4, index, info);
        }

        public void SetGroupIcon_2(int index, ClientIdolPlayoffGroupInfo info)
        {
            SetGroupIcon(m_icons2, index, info);
        }

        public void SetGroupIcon_1(ClientIdolPlayoffGroupInfo info)
        {
            m_icon1.Init(0, info, CSingleton<ClientIdol>.Singleton.competeType, this);
        }

        private void SetGroupIcon(UI_IdolGroupIconItem[] icons, int index, ClientIdolPlayoffGroupInfo info)
        {
            icons[index].Init(index, info, CSingleton<ClientIdol>.Singleton.competeType, this);
        }

        /// <summary>The seats of the round a compete step is fought in; null outside the rounds.</summary>
        private UI_IdolGroupIconItem[] GetRoundIcons(IdolCompeteType type)
        {
            switch (CSingleton<ClientIdol>.Singleton.CompeteType2BattleStage(type))
            {
                case EIdolBattleStage.EIdolBattleStage_Sixteen:
                    return m_icons16;
                case EIdolBattleStage.EIdolBattleStage_Eight:
                    return m_icons8;
                case EIdolBattleStage.EIdolBattleStage_Four:
                    return m_icons4;
                case EIdolBattleStage.EIdolBattleStage_Two:
                    return m_icons2;
            }
            return null;
        }

        /// <summary>
        /// The index in ClientIdol.playoffGroupList of the group that meets the seat's group in
        /// the round of the compete step; -1 when the seat has no opponent.
        /// </summary>
        public int GetMatchIndex(IdolCompeteType type, int index)
        {
            UI_IdolGroupIconItem[] icons = GetRoundIcons(type);
            int matchIndex = index ^ 1;
            if (icons == null || matchIndex >= icons.Length || icons[matchIndex].item == null)
            {
                return -1;
            }
            return CSingleton<ClientIdol>.Singleton.playoffGroupList.IndexOf(icons[matchIndex].item);
        }

        /// <summary>Whether the role's group has an opponent in the current round.</summary>
        public bool IsHaveMatch()
        {
            IdolCompeteType type = CSingleton<ClientIdol>.Singleton.competeType;
            UI_IdolGroupIconItem[] icons = GetRoundIcons(type);
            if (icons == null)
            {
                return false;
            }
            uint mineGroupId = CSingleton<ClientIdol>.Singleton.mineGroupId;
            for (int i = 0; i < icons.Length; i++)
            {
                if (icons[i].item != null && icons[i].item.groupId == mineGroupId)
                {
                    return GetMatchIndex(type, i) >= 0;
                }
            }
            return false;
        }
    }
}
