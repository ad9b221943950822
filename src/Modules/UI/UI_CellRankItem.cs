/*
 * One row of the starlight ranking list. InitInfo stores the StarLightRankItemData, then fills in
 * the experience, name, VIP badge, rank text, medal icon, head photo and frame, and the selection
 * highlight. A click marks the data as selected, refreshes the highlight and requests the other
 * player's info. The selected flag lives on the data object, not the cell, so the highlight
 * follows the data when the cell is bound to another row. The cell owns the loaded frame asset and
 * releases it on rebind and in OnDestroy.
 */
using UnityEngine;
using UnityGMClient;
using Common;
using GM.Data;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// 星光排行榜视图
    /// </summary>
	public class UI_CellRankItem : MonoBehaviour
	{
        #region Data
        [SerializeField]
        private UILabel m_LabelExp;
        [SerializeField]
        private UISprite m_SpriteRankIcon;
        [SerializeField]
        private UILabel m_LabelRank;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private GameObject m_BtnPlayInfo;
        [SerializeField]
        private UITexture m_TxHead;
        [SerializeField]
        private UITexture m_TxFrame;
        [SerializeField]
        private UI_StarLightRaningCtrl m_RankCtrl;
        [SerializeField]
        private UISprite m_SpriteSelected;
        /// <summary>
        /// Created by SetVip the first time a VIP row is bound, then reused.
        /// </summary>
        private UI_VIPIcon m_vipIcon;
        private UI_VIPIcon otherVipIcon;
        private ClientData.StarLightRankItemData m_RankInfo;
        ImageAssetItem frameAsset = null;
        #endregion

        #region Private Function
        private void Start()
		{
            UIEventListener.Get(m_BtnPlayInfo).onClick = ClickPlayInfo;
        }

        public void ClickPlayInfo(GameObject go)
        {
            // An already selected row returns early, so repeated clicks do not request the player
            // info again.
            if (m_RankInfo.isSelected)
            {
                return;
            }
            m_RankInfo.isSelected = true;
            RefreshState();
            ClientPlayer.Singleton.GetOtherPlayerInfoAsync(m_RankInfo.rowInfo.m_nRoleID);
        }

        /// <summary>
        /// A null rankInfo logs an error and leaves the previous content in place.
        /// </summary>
        public void InitInfo(ClientData.StarLightRankItemData rankInfo)
        {
            if (rankInfo != null)
            {
                m_RankInfo = rankInfo;
                // The localized format contains an NGUI colour tag that colours only the prefix.
                m_LabelExp.text = string.Format(Localization.Get("[FFE33EFF]星光经验:[-]{0}"),rankInfo.rowInfo.m_nValue);
                m_LabelName.text = rankInfo.rowInfo.m_strName;
                SetVip(rankInfo.rowInfo, ref m_vipIcon, m_LabelName.cachedTransform);
                SetRankVal(rankInfo.rowInfo.m_nRank, m_LabelRank);
                SetRankIcon(rankInfo.rowInfo.m_nRank);
                SetPhoto(rankInfo.rowInfo);
                RefreshState();
                gameObject.SetActive(true);
            }
            else
            {
                Debug.LogError("rankInfo == null");
            }
        }

        /// <summary>
        /// vipIcon is passed by ref so a newly created icon is stored in the caller's field. A
        /// hidden VIP or level 0 sets an existing icon to level 0 rather than removing it. New
        /// icons sit 30 units left of the name label.
        /// </summary>
        private void SetVip(CStarAvenueRankRow info, ref UI_VIPIcon vipIcon, Transform parentTran)
        {
            if (info.m_nVipLev > 0 && !info.m_bHideVIP)
            {
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(info.m_nVipLev, parentTran, new Vector3(-30f, 0, 0f));
                }
                else
                {
                    vipIcon.SetVipLevel(info.m_nVipLev);
                }
            }
            else if (vipIcon != null)
            {
                vipIcon.SetVipLevel(0);
            }
        }
        private void SetRankVal(uint rank, UILabel lbl)
        {
            // The font size is reset first so a reused label does not keep a top-three size. Ranks
            // 2 and 3 share secRankSize. Example: rank 7 gives "NO.7" in commonColor at
            // commonRankSize.
            lbl.fontSize = ClientActivity.commonRankSize;
            if (rank == 1)
            {
                lbl.color = ClientActivity.firColor;
                lbl.fontSize = ClientActivity.firRankSize;
            }
            else if (rank == 2)
            {
                lbl.color = ClientActivity.secColor;
                lbl.fontSize = ClientActivity.secRankSize;
            }
            else if (rank == 3)
            {
                lbl.color = ClientActivity.thirdColor;
                lbl.fontSize = ClientActivity.secRankSize;
            }
            else
            {
                lbl.color = ClientActivity.commonColor;
            }
            lbl.text = string.Format("{0}{1}", "NO.", rank);
        }

        private void SetRankIcon(uint rank)
        {
            // Activated first so a reused cell shows the medal again. Ranks above 3 hide it.
            m_SpriteRankIcon.gameObject.SetActive(true);
            switch (rank)
            {
                case 1:
                    m_SpriteRankIcon.spriteName = "first";
                    break;
                case 2:
                    m_SpriteRankIcon.spriteName = "second_place";
                    break;
                case 3:
                    m_SpriteRankIcon.spriteName = "third";
                    break;
                default:
                    m_SpriteRankIcon.gameObject.SetActive(false);
                    break;
            }
        }

        private void SetPhoto(CStarAvenueRankRow data)
        {
            if (m_RankInfo != null)
            {
                // The head photo loads asynchronously; the callback sets the texture when it
                // arrives.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientPlayer.Singleton.RoleInfo.SereverID, data.m_nRoleID, (Sex_Type)data.m_nSex, (PhotoItem _data) =>
                     {
                      m_TxHead.mainTexture = _data.texture;
                  });
                // Releases the previous frame asset before loading the new one, so each cell holds
                // at most one.
                ClearIconAsset();
                string frameTex = ItemCommonDef.GetPlayerFrameName(data.m_nHeadFrame);
                frameAsset = new ImageAssetItem("ItemIcon/", frameTex);
                frameAsset.Load(() =>
                {
                    m_TxFrame.mainTexture = frameAsset.TexObject;
                });
                gameObject.SetActive(true);
            }
        }
        #endregion

        public void RefreshState()
        {
            // The gameObject test uses Unity's object-to-bool conversion.
            if (m_SpriteSelected.gameObject && m_RankInfo != null)
            {
                m_SpriteSelected.gameObject.SetActive(m_RankInfo.isSelected);
            }
        }

        private void ClearIconAsset()
        {
            if (frameAsset != null)
            {
                // The texture reference is cleared before the asset is destroyed.
                m_TxFrame.mainTexture = null;
                frameAsset.Destroy();
                frameAsset = null;
            }
        }

        /// <summary>
        /// Releases the frame asset when the cell is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            ClearIconAsset();
        }
    }
}
