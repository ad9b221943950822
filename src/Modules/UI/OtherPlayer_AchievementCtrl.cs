/*
 * Shows another player's achievements. Reset has the ClientHonor singleton fill
 * achievementDataList and totalPoint from the player's info, then refreshes one cell per entry
 * under the grid and puts the point total in the label. HideUI hides every cell created so far.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class OtherPlayer_AchievementCtrl : MonoBehaviour
    {
        private List<UI_Cell_Achievement> m_AchItemList = new List<UI_Cell_Achievement>();
        private List<ClientData.PernalShowAchievementItem> achievementDataList = new List<ClientData.PernalShowAchievementItem>();

        [SerializeField] private UIWrapContent m_UIWrapContent;
        [SerializeField] private UILabel m_LabelAchievement;
        [SerializeField] private UIGrid m_grid;
        [SerializeField] private UI_Cell_Achievement m_template;
        private int m_TotalCount = 5;
        private uint totalPoint;
        public void Reset(ClientData.OtherPlayerInfo info)
        {
            CSingleton<ClientData.ClientHonor>.Singleton.SetOtherRoleAchDataList(info.ListAchievement, ref achievementDataList, ref totalPoint);
            int iMax = achievementDataList.Count;
            for (int i = 0; i < iMax; i++)
            {
                UI_Cell_Achievement item;
                // Cells are pooled across calls. An existing cell is reused by index, and a new
                // one is cloned from m_template only when there are more entries than cells.
                if (i < m_AchItemList.Count)
                {
                    item = m_AchItemList[i];
                }
                else
                {
                    item = NGUITools.AddChild(m_grid.gameObject, m_template.gameObject).GetComponent<UI_Cell_Achievement>();
                    m_AchItemList.Add(item);
                }
                item.ShowUI(achievementDataList[i]);
            }
            // The grid is laid out once, after every cell has been refreshed or added.
            m_grid.Reposition();

            m_LabelAchievement.text = totalPoint.ToString();
        }
        public void HideUI()
        {
            for (int i = 0, imax = m_AchItemList.Count; i < imax; i++)
            {
                m_AchItemList[i].HideUI();
            }
        }
    }
}
