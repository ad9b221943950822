/*
 * Fills an achievement panel in two ways. RefreshAchievement sets the wrap content's index range
 * and redraws every item. ResetAchievement fills grid cells from a template, one per data entry,
 * and shows the total score from the ClientHonor singleton. The cells it makes are kept in a list,
 * so later calls and HideUI work on the same objects.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    public class UIInfoCtrl_Achievement : MonoBehaviour
    {
		//wrapContent成就Root对象
		[SerializeField]
		private UIWrapContent m_UIWrapContent;

		[SerializeField]
		private UI_Cell_Achievement m_template;

		[SerializeField]
		private UIGrid m_grid;

		[SerializeField]
		private UILabel m_LabelAchievement;
		
		private List<PernalShowAchievementItem> achievementItemList = new List<PernalShowAchievementItem>();	
        private List<UI_Cell_Achievement> m_CellAchievementList = new List<UI_Cell_Achievement>();

		private int m_TotalCount = 5;
        
	    public  void RefreshAchievement(bool isResetPanel)
	    {		    
		    achievementItemList = UnityGMClient.Network.Utility.CSingleton<ClientHonor>.Singleton.PerAchievementItemList;
		    int maxSize = achievementItemList.Count;
			
		    m_UIWrapContent.minIndex = 0;
		    // maxIndex is m_TotalCount minus one, so the default of 5 gives indices 0 to 4.
		    m_UIWrapContent.maxIndex =m_TotalCount-1;

		    m_UIWrapContent.UpdateAllItem(false);	    
	    }
        
        public void ResetAchievement(List<PernalShowAchievementItem> m_AchData)
        {
            var count = m_AchData.Count;
            UI_Cell_Achievement cell_Achievement;
            for (int i = 0; i < count; i++)
            {
                // Cells are reused by position. A clone is made only when the pool is shorter than
                // the data, so the pool grows but never shrinks. Cells past count are not touched
                // and keep their earlier content.
                if (i < m_CellAchievementList.Count)
                {
                    cell_Achievement = m_CellAchievementList[i];
                }
                else
                {//按钮数量不够重新克隆
                    cell_Achievement = NGUITools.AddChild(m_grid.gameObject, m_template.gameObject).GetComponent<UI_Cell_Achievement>();
                    m_CellAchievementList.Add(cell_Achievement);
                }
	            
                cell_Achievement.ShowUI(m_AchData[i]);
            }
            // Repositioning comes after every cell is filled, so the grid also lays out the cells
            // just cloned.
            m_grid.Reposition();           
           
	        m_LabelAchievement.text = UnityGMClient.Network.Utility.CSingleton<ClientHonor>.Singleton.newTotalScore.ToString();        
        }


	    public void HideUI()
	    {
		    //屏蔽时候隐藏珍藏列表
		    for (int i = 0, listCount = m_CellAchievementList.Count; i < listCount; i++)
		    {
			    m_CellAchievementList[i].HideUI();
		    }
	    }
    }
}
