/*
 * Fills one reward cell from a reward element: the item's icon, its count, and a maturity-days
 * label that is shown only for items whose f_Type1 is 0. ShowInfo stores the reward so that the
 * info button, wired in Awake, can later open the item info window with the same item ID, count
 * and maturity value.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_CellNewGift : MonoBehaviour
    {
        [SerializeField]
        private UITextureEx m_TexIcon = null;
        [SerializeField]
        private UILabel m_LblCount = null;
        [SerializeField]
        private UILabel m_LblDay = null;
        [SerializeField]
        private GameObject m_BtnInfo = null;

        private UnityGMClient.RewardItemElem m_Reward = null;

        #region 生命周期
        private void Awake()
        {
            UIEventListener.Get(m_BtnInfo).onClick = OnClickInfo;
        }
        #endregion

        public void ShowInfo(UnityGMClient.RewardItemElem reward)
        {
            // Kept for OnClickInfo. Until ShowInfo has run it stays null, and clicks do nothing.
            m_Reward = reward;
            var itemData = Config_t_item.Singleton.GetConfig(m_Reward.m_nItemID);
            m_TexIcon.texIcon = CSingleton<ClientItem>.Singleton.GetItemIconName(itemData);
            if (itemData.f_Type1 == 0)  //宠物
            {
                m_LblDay.gameObject.SetActive(true);
                m_LblDay.text = CommonFunc.GetMatureDaysStr(reward.m_nMatune);
            }
            else
            {
                // The day label is switched off for every other item type, so a reused cell never
                // keeps an earlier day text.
                m_LblDay.gameObject.SetActive(false);
            }
            m_LblCount.text = reward.m_nCount.ToString();
        }

        #region ui callback
        private void OnClickInfo(GameObject go)
        {
            if (m_Reward != null)
            {
                UI_ItemInfoWnd.Create(m_Reward.m_nItemID, m_Reward.m_nCount, m_Reward.m_nMatune);
            }
        }
        #endregion
    }
}
