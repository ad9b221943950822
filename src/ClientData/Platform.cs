using Modules.UI;
using UnityEngine;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A podium of the rank hall: the flag of its rank that follows it on the screen, made from
    /// the billboard template that the rank window keeps in UIManager.
    /// </summary>
    public class Platform
    {
        public ERankType rankType;

        private UI_Billboard_PlatformTop m_TopUI;

        /// <summary>
        /// Shows the rank's flag over platTran, as the stage camera sees it; made again after
        /// DestroyTopUI.
        /// </summary>
        public void ShowPlatTopUI(Camera stageCam, Transform platTran)
        {
            if (m_TopUI == null)
            {
                GameObject template = UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop;
                if (template == null)
                {
                    return;
                }
                GameObject go = template.transform.parent.gameObject.AddChild(template);
                m_TopUI = go.GetComponent<UI_Billboard_PlatformTop>();
            }
            m_TopUI.FollowPos.targetCa = stageCam;
            m_TopUI.FollowPos.targetTrans = platTran;
            m_TopUI.Show(rankType);
        }

        public void ActiveTopUI(bool active)
        {
            if (m_TopUI != null)
            {
                m_TopUI.cachedGameObject.SetActive(active);
            }
        }

        public void DestroyTopUI()
        {
            if (m_TopUI != null)
            {
                m_TopUI.Hide();
                m_TopUI = null;
            }
        }
    }
}
