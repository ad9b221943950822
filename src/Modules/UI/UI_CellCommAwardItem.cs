/*
 * One cell of the starlight level reward list, showing the ordinary reward of one level row.
 * InitData stores the row and the player's sex, then chooses a claimed, reached or locked look by
 * checking the claimed-levels list and ClientActivity.Level. After that it calls ShowAward, which
 * parses the reward for that sex into the single GoodsItemCtrl and hooks up the get button.
 * ShowPreview reuses the cell to show an upcoming highlighted level taken from the window's
 * ListCurGoods. ClickGetAward checks the level and the claimed state before it asks ClientActivity
 * for the reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;
using GM.Data;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// 星光等级奖励item视图
    /// </summary>
	public class UI_CellCommAwardItem : MonoBehaviour
	{
        /// <summary>
        /// Fetches gameObject on the first read and returns the cached reference after that.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }
        #region Data
        [SerializeField]
        private UISprite m_SpriteLevel;
        [SerializeField]
        private UILabel m_LabelLevel;
        [SerializeField]
        private UISprite m_SpriteAwardBottom;
        [SerializeField]
        private UISprite m_SpriteState;
        [SerializeField]
        private UISprite m_SpriteLock;
        [SerializeField]
        private UIDragScrollView m_CommScrollView;
        [SerializeField]
        private UILabel m_LabelLevelPreview;
        [SerializeField]
        private GameObject m_LevelPreviewRoot;
        [SerializeField]
        public GoodsItemCtrl m_goodItemCtrl;
        [SerializeField]
        private GameObject m_GetButton;
        private GameObject m_Obj;
        /// <summary>
        /// Set only by InitData. ClickGetAward and ShowAward read it, so InitData must run before
        /// either; ShowPreview does not set it.
        /// </summary>
        private Item_t_activity_starlight_level m_Config;
        private ClientData.Sex_Type m_selfSex;
        /// <summary>
        /// True when this row's level appears in the claimed list given to InitData.
        /// </summary>
        private bool isHaveGet;
        /// <summary>
        /// Bounds the reward loops. At 1, only the first parsed reward is shown in the one
        /// GoodsItemCtrl.
        /// </summary>
        private int commAwardCount = 1;
        #endregion

        #region Private Function
        public void InitData(Item_t_activity_starlight_level config, ClientData.Sex_Type selfSex, List<byte> comm)
        {
            isHaveGet = false;
            m_Config = config;
            m_selfSex = selfSex;
            m_LevelPreviewRoot.gameObject.SetActive(false);
            m_LabelLevel.text = config.f_Level.ToString();
            // comm holds the claimed levels as bytes. A match gives the claimed look (stamp shown,
            // lock hidden, lit sprites, collider on) and ends the scan.
            for (int i = 0, len = comm.Count; i < len; i++)
            {
                if (config.f_Level == comm[i])
                {
                    m_SpriteState.gameObject.SetActive(true);
                    m_SpriteLock.gameObject.SetActive(false);
                    m_SpriteAwardBottom.spriteName = "get_bottom_small";
                    isHaveGet = true;
                    m_SpriteLevel.spriteName = "star_level";
                    m_goodItemCtrl.cachedGameObject.GetComponent<BoxCollider>().enabled = true;
                    break;
                }
            }
            // The claimed look takes priority, so these two branches apply only to unclaimed rows.
            // A reached row hides both stamp and lock and turns the goods collider off. Example:
            // Level 10 and f_Level 8 give this branch.
            if (ClientActivity.Singleton.Level >= config.f_Level && !isHaveGet)
            {
                m_SpriteState.gameObject.SetActive(false);
                m_SpriteLock.gameObject.SetActive(false);
                m_SpriteLevel.spriteName = "star_level";
                m_SpriteAwardBottom.spriteName = "get_bottom_small";
                m_goodItemCtrl.cachedGameObject.GetComponent<BoxCollider>().enabled = false;
            }
            // A row not yet reached shows the lock and gray sprites and keeps the goods collider
            // on.
            if (ClientActivity.Singleton.Level < config.f_Level && !isHaveGet)
            {
                m_SpriteState.gameObject.SetActive(false);
                m_SpriteLock.gameObject.SetActive(true);
                m_SpriteLevel.spriteName = "star_level_gray";
                m_SpriteAwardBottom.spriteName = "dot_get_bottom_small";
                m_goodItemCtrl.cachedGameObject.GetComponent<BoxCollider>().enabled = true;
            }
            ShowAward();
        }

        /// <summary>
        /// Registered in ShowAward, not Awake. The level is checked before the claimed flag, so a
        /// row that is not reached always gets the level tip.
        /// </summary>
        private void ClickGetAward(GameObject go)
        {
            if (m_Config.f_Level > ClientActivity.Singleton.Level)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的等级不足无法领取"));
                return;
            }
            if (isHaveGet)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("这个奖励已经领取过了"));
                return;
            }
            // The level is cast to byte for the request.
            ClientActivity.Singleton.GetStarAvenueRewardInfo((byte)m_Config.f_Level, false);
        }

        /// <summary>
        /// Scans ListCurGoods from the index equal to the current level for the first row with
        /// f_ImportantDisplay == 1, and falls back to the last row. Example: Level 12 with the flag
        /// first set at index 14 previews that row. m_wnd is used here only and not stored.
        /// </summary>
        public void ShowPreview(Sex_Type selfSex, UI_StarLightWnd m_wnd)
        {
            Item_t_activity_starlight_level config = null;
            m_SpriteAwardBottom.spriteName = "preview_award_bottom_small";
            for (uint i = ClientActivity.Singleton.Level, len = (uint)m_wnd.ListCurGoods.Count; i < len; i++)
            {
                if (m_wnd.ListCurGoods[(int)i].f_ImportantDisplay == 1)
                {
                    config = m_wnd.ListCurGoods[(int)i];
                    break;
                }
            }
            if (config == null)
            {
                config = m_wnd.ListCurGoods[m_wnd.ListCurGoods.Count - 1];
            }
            m_LabelLevelPreview.text = string.Format(Localization.Get("{0}级奖励预览"),config.f_Level);
            m_LabelLevel.text = config.f_Level.ToString();
            m_SpriteState.gameObject.SetActive(false);
            m_SpriteLock.gameObject.SetActive(false);
            // Uses the selfSex argument, not m_selfSex, because this path does not depend on
            // InitData.
            List<GameHelper.RewardItem> awards = selfSex == Sex_Type.Sex_Male ? GameHelper.ParseRewards(config.f_OrdinaryRewardM) :
                GameHelper.ParseRewards(config.f_OrdinaryRewardF);
            // With no parsed rewards the goods item is hidden and nothing else in the cell
            // changes.
            if (awards.Count == 0)
            {
                for (int i = 0; i < commAwardCount; i++)
                {
                    m_goodItemCtrl.gameObject.SetActive(false);
                }
                return;
            }
            // i runs from 1 so it can be compared against commAwardCount directly; rewards past
            // commAwardCount are not visited.
            for (int i = 1, len = Mathf.Min(awards.Count, commAwardCount); i <= len; i++)
            {
                if (i <= commAwardCount)
                {
                    if (!m_goodItemCtrl.cachedGameObject.activeSelf)
                    {
                        m_goodItemCtrl.cachedGameObject.SetActive(true);
                    }
                    // The reward is drawn at half scale to fit the small cell.
                    m_goodItemCtrl.Show(awards[i - 1], false, false, true);
                    m_goodItemCtrl.SetScale(0.5f);
                }
                if (i > commAwardCount)
                {
                    m_goodItemCtrl.Hide();
                }
            }
        }

        public void ShowAward()
        {
            List<GameHelper.RewardItem> awards;
            // Reads the sex and config stored by InitData.
            awards= m_selfSex == Sex_Type.Sex_Male ? GameHelper.ParseRewards(m_Config.f_OrdinaryRewardM) :
                GameHelper.ParseRewards(m_Config.f_OrdinaryRewardF);
            if (awards.Count == 0)
            {
                for (int i = 0; i < commAwardCount; i++)
                {
                    m_goodItemCtrl.gameObject.SetActive(false);
                }
                // The get button is still hooked up when the level has no rewards, so clicking it
                // can still send a request.
                UIEventListener.Get(m_GetButton).onClick = ClickGetAward;
                return;
            }
            for (int i = 1, len = Mathf.Min(awards.Count, commAwardCount); i <= len; i++)
            {
                if (i <= commAwardCount)
                {
                    if (!m_goodItemCtrl.cachedGameObject.activeSelf)
                    {
                        m_goodItemCtrl.cachedGameObject.SetActive(true);
                    }
                    m_goodItemCtrl.Show(awards[i - 1], false, false, true);
                    m_goodItemCtrl.SetScale(0.5f);
                    // Assignment with = replaces any earlier handler, so repeated ShowAward calls
                    // never stack handlers.
                    UIEventListener.Get(m_GetButton).onClick = ClickGetAward;
                }
                if (i > commAwardCount)
                {
                    m_goodItemCtrl.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides only the goods item; the level, lock and stamp sprites keep their state.
        /// </summary>
        public void HideUI()
        {
            m_goodItemCtrl.Hide();
        }
        #endregion
    }
}
