/*
 * Drives one reward cell of the starlight level list. InitData reads the player's Light and Level
 * from the ClientActivity singleton and checks the byte list of levels for this cell's level,
 * choosing one of three looks: locked, reachable or already taken. It then calls ShowAward, which
 * fills the GoodsItemCtrl slots with the rewards parsed for the player's sex. ShowAward and
 * ClickGetAward read m_Config, m_selfSex and isHaveGet, so InitData must run first. ShowPreview
 * reuses the same cell to preview an upcoming reward from the window's ListCurGoods, and HideUI
 * hides the reward slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_CellVipAwardItem : MonoBehaviour
    {
        [SerializeField] private UISprite m_SpriteLevel;
        [SerializeField] private UILabel m_LabelLevel;
        [SerializeField] private UISprite m_SpriteAwardBottom;
        [SerializeField] private UISprite m_SpriteState;
        [SerializeField] private UISprite m_SpriteLock;
        [SerializeField] private GameObject m_AwardRoot;
        [SerializeField] private UIDragScrollView m_VipScrollView;
        [SerializeField] private UILabel m_LabelLevelPreview;
        [SerializeField] private GameObject m_LevelPreviewRoot;
        [SerializeField] private List<GoodsItemCtrl> m_goodItemCtrl;
        [SerializeField] private GameObject m_GetButton;
        /// <summary>
        /// Backing field for cachedGameObject; null until the property is first read.
        /// </summary>
        private GameObject m_Obj;
        private Item_t_activity_starlight_level m_Config;
        /// <summary>
        /// Set true by InitData only when this cell's level is found in the vip list; reset to
        /// false on every InitData call.
        /// </summary>
        private bool isHaveGet = false;
        private Sex_Type m_selfSex;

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

        /// <summary>
        /// The vip bytes are compared with config.f_Level, and a match marks the cell as taken.
        /// Example with Light non-zero and Level 5: f_Level 3 with vip [1,3] is taken and
        /// canReceive is false; f_Level 4 not in vip is reachable and canReceive is true; f_Level 7
        /// is locked and canReceive is false.
        /// </summary>
        public void InitData(Item_t_activity_starlight_level config, Sex_Type selfSex, List<byte> vip)
        {
            m_Config = config;
            m_selfSex = selfSex;
            isHaveGet = false;
            gameObject.SetActive(true);
            m_LabelLevel.text = config.f_Level.ToString();
            m_LevelPreviewRoot.gameObject.SetActive(false);
            // With Light at 0, every cell looks locked whatever its level, and its rewards are
            // shown as not receivable.
            if (CSingleton<ClientActivity>.Singleton.Light == 0)
            {
                m_SpriteLevel.spriteName = "star_level_gray";
                m_SpriteLock.gameObject.SetActive(true);
                m_SpriteState.gameObject.SetActive(false);
                m_SpriteAwardBottom.spriteName = "dot_get_bottom_big";
                ShowAward(false);
            }
            if (CSingleton<ClientActivity>.Singleton.Light != 0)
            {
                // Stops at the first match, so duplicate levels in vip change nothing.
                for (int i = 0, count = vip.Count; i < count; i++)
                {
                    if (config.f_Level == vip[i])
                    {
                        m_SpriteState.gameObject.SetActive(true);
                        m_SpriteLock.gameObject.SetActive(false);
                        // Moves the taken mark onto the lock sprite's spot, so both states use the
                        // same place in the cell.
                        m_SpriteState.transform.localPosition = m_SpriteLock.transform.localPosition;
                        m_SpriteAwardBottom.spriteName = "get_bottom_big";
                        isHaveGet = true;
                        m_SpriteLevel.spriteName = "star_level";
                        break;
                    }
                }
                // Both level checks require isHaveGet to be false, so a taken cell keeps the look
                // set in the loop above.
                if (CSingleton<ClientActivity>.Singleton.Level >= config.f_Level && isHaveGet == false)
                {
                    m_SpriteState.gameObject.SetActive(false);
                    m_SpriteLock.gameObject.SetActive(false);
                    m_SpriteLevel.spriteName = "star_level";
                    m_SpriteAwardBottom.spriteName = "get_bottom_big";
                }
                if (CSingleton<ClientActivity>.Singleton.Level < config.f_Level && isHaveGet == false)
                {
                    m_SpriteState.gameObject.SetActive(false);
                    m_SpriteLock.gameObject.SetActive(true);
                    m_SpriteLevel.spriteName = "star_level_gray";
                    m_SpriteAwardBottom.spriteName = "dot_get_bottom_big";
                }
                // Example: Level 5 and f_Level 5, not taken, gives true, and ShowAward then
                // switches the item colliders off.
                bool canReceive = CSingleton<ClientActivity>.Singleton.Level >= config.f_Level && isHaveGet == false;
                ShowAward(canReceive);
            }
            // Lays out the award grid again after ShowAward has changed which slots are active.
            m_AwardRoot.GetComponent<UIGrid>().Reposition();

        }

        /// <summary>
        /// Uses f_StarlightRewardM for Boy and f_StarlightRewardF for any other sex. An empty
        /// reward list hides every slot and shows the lock, overriding the state that InitData
        /// picked.
        /// </summary>
        public void ShowAward(bool canReceive)
        {
            List<GameHelper.RewardItem> mList = new List<GameHelper.RewardItem>();
            mList = m_selfSex == Sex_Type.Boy ? GameHelper.ParseRewards(m_Config.f_StarlightRewardM) : GameHelper.ParseRewards(m_Config.f_StarlightRewardF);
            if (mList.Count == 0)
            {
                for (int j = 0, count = m_goodItemCtrl.Count; j < count; j++)
                {
                    m_goodItemCtrl[j].gameObject.SetActive(false);
                }
                m_SpriteLock.gameObject.SetActive(true);
                m_SpriteState.gameObject.SetActive(false);
                return;
            }

            // The counter is 1-based and slots are indexed with i - 1. Rewards beyond the slot
            // count are dropped: with 3 rewards and 2 slots, slots 0 and 1 are filled and the loop
            // breaks at i = 3.
            for (int i = 1, count = mList.Count; i <= count; i++)
            {
                if (i <= m_goodItemCtrl.Count)
                {
                    if (m_goodItemCtrl[i - 1].gameObject.activeSelf == false)
                    {
                        m_goodItemCtrl[i - 1].gameObject.SetActive(true);
                    }
                    m_goodItemCtrl[i - 1].Show(mList[i - 1], false, false, true);
                    m_goodItemCtrl[i - 1].SetScale(0.5f);
                    // A claimable cell gets its item colliders switched off; every other cell
                    // keeps them on.
                    if (canReceive)
                    {
                        m_goodItemCtrl[i - 1].GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        m_goodItemCtrl[i - 1].GetComponent<BoxCollider>().enabled = true;
                    }
                    // Reassigned on each pass, and each time it replaces any earlier handler on
                    // the button.
                    UIEventListener.Get(m_GetButton).onClick = ClickGetAward;
                }
                if (i > m_goodItemCtrl.Count)
                {
                    break;
                }
            }
            // The loop only touches slots it fills, so with one reward the second slot is hidden
            // here, or it would keep its earlier content.
            if (mList.Count == 1)
            {
                m_goodItemCtrl[1].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: no Light, level too low, already taken. Each one shows
        /// a tip and returns, so a player without Light sees that tip even if their level is also
        /// too low. Only a reachable cell that has not been taken sends the request.
        /// </summary>
        public void ClickGetAward(GameObject go)
        {
            if (CSingleton<ClientActivity>.Singleton.Light == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您还没有购买贵宾特权"));
                return;
            }
            if (m_Config.f_Level > CSingleton<ClientActivity>.Singleton.Level)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的等级不足无法领取"));
                return;
            }
            if (isHaveGet == true)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("这个奖励已经领取过了"));
                return;
            }
            // The level is sent as a byte, the same type as the vip list that InitData compares
            // against.
            CSingleton<ClientActivity>.Singleton.GetStarAvenueRewardInfo((byte)m_Config.f_Level, true);
        }

        /// <summary>
        /// Scans ListCurGoods from the index equal to the current Level and takes the first entry
        /// with f_ImportantDisplay 1; if none is found, it uses the last entry. Example: Level 3,
        /// where entries 3 and 4 are not flagged and entry 5 is, shows entry 5. If Level is at
        /// least the list count, the loop does not run and the last entry is used.
        /// </summary>
        public void ShowPreview(Sex_Type selfSex, UI_StarLightWnd m_wnd)
        {
            Item_t_activity_starlight_level currCanGetData = null;
            // Switches to the preview background; the state and lock sprites are hidden below, so
            // no claim state shows.
            m_SpriteAwardBottom.spriteName = "preview_award_bottom_big";
            for (uint i = CSingleton<ClientActivity>.Singleton.Level, count = (uint)m_wnd.ListCurGoods.Count; i < count; i++)
            {
                if (m_wnd.ListCurGoods[(int)i].f_ImportantDisplay == 1)
                {
                    currCanGetData = m_wnd.ListCurGoods[(int)i];
                    break;
                }
            }
            if (currCanGetData == null)
            {
                currCanGetData = m_wnd.ListCurGoods[m_wnd.ListCurGoods.Count - 1];
            }
            m_LabelLevelPreview.text = string.Format(Localization.Get("{0}级奖励预览"), currCanGetData.f_Level);
            m_LabelLevel.text = currCanGetData.f_Level.ToString();
            m_SpriteState.gameObject.SetActive(false);
            m_SpriteLock.gameObject.SetActive(false);

            List<GameHelper.RewardItem> mList = new List<GameHelper.RewardItem>();
            mList = selfSex == Sex_Type.Boy ? GameHelper.ParseRewards(currCanGetData.f_StarlightRewardM) : GameHelper.ParseRewards(currCanGetData.f_StarlightRewardF);
            // Unlike ShowAward, an empty list here hides the slots without showing the lock.
            if (mList.Count == 0)
            {
                for (int j = 0, count = m_goodItemCtrl.Count; j < count; j++)
                {
                    m_goodItemCtrl[j].gameObject.SetActive(false);
                }
                return;
            }
            // Fills slots the same way as ShowAward, but leaves colliders and the click handler as
            // they are and does not hide the second slot.
            for (int i = 1, count = mList.Count; i <= count; i++)
            {
                if (i <= m_goodItemCtrl.Count)
                {
                    if (m_goodItemCtrl[i - 1].gameObject.activeSelf == false)
                    {
                        m_goodItemCtrl[i - 1].gameObject.SetActive(true);
                    }
                    m_goodItemCtrl[i - 1].Show(mList[i - 1], false, false, true);
                    m_goodItemCtrl[i - 1].SetScale(0.5f);
                }
                if (i > m_goodItemCtrl.Count)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Calls Hide on each reward slot; the cell's own GameObject stays active.
        /// </summary>
        public void HideUI()
        {

            for (int i = 0, count = m_goodItemCtrl.Count; i < count; i++)
            {
                m_goodItemCtrl[i].Hide();
            }
        }
    }
}
