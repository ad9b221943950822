/*
 * Shows the player's received presents and the top entry of the popularity rank. While enabled,
 * the panel listens for "OnRefreshPresentInfo" pushes and draws from ClientPresent's current info.
 * ShowPresentInfo sorts presents by count, fills up to six pooled cells and hides the rest. It
 * also toggles the "no gifts" label and the "more" button. ShowSpecialInfo fills pooled supporter
 * cells from ClientPlayer.RankData and labels the first entry's name, fetching it through
 * "GetOtherRoleInfo" when it is not loaded. m_waitingOtherInfo records whether that listener is
 * registered, so it is added once and removed on match or on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ClientData;
using Common.Messenger;
using UnityGMClient;

namespace Modules.UI
{
    public class UIGiftCtrl : MonoBehaviour
    {
        [SerializeField]
        private UI_CellGiftItem m_giftTemp;

        [SerializeField]
        private UIGrid m_grid;

        [SerializeField]
        private UISprite m_spriteMoreGift;

        [SerializeField]
        private UI_CellSpecialItem m_SpecialTemp;
        [SerializeField]
        private UILabel m_labelNoGifts;

        [SerializeField]
        private UIGrid m_SpecialGrid;

        [SerializeField]
        private GameObject m_SpecialRoot;

        [SerializeField]
        private UILabel m_labelSpecial;

        /// <summary>
        /// Holds every present from the last draw, sorted by count and including those without a
        /// present config.
        /// </summary>
        public List<CPresentInfo> m_CurrAllPresentInfo;

        /// <summary>
        /// Cell pools grow when a draw needs more cells and never shrink; unused cells are hidden.
        /// </summary>
        private List<UI_CellGiftItem> m_giftItemList = new List<UI_CellGiftItem>();

        private List<UI_CellSpecialItem> m_specialItemList = new List<UI_CellSpecialItem>();


        /// <summary>
        /// The most gift cells ever filled; presents past this are reached only through the "more"
        /// window.
        /// </summary>
        private int m_MaxGiftShowCount = 6;
        /// <summary>
        /// Role ID of the first rank entry; GetOtherPlayerInfoByIdRes ignores replies for any other
        /// role.
        /// </summary>
        private uint m_RoleID;
        /// <summary>
        /// True exactly while GetOtherPlayerInfoByIdRes is registered, which lets OnDisable and
        /// SetSpecialLabel avoid double add or remove.
        /// </summary>
        private bool m_waitingOtherInfo;
        public void Awake()
        {
            UIEventListener.Get(m_spriteMoreGift.cachedGameObject).onClick = OnMoreGiftClick;
        }

        private void OnMoreGiftClick(GameObject go)
        {
            UI_MoreGiftWnd.Create(null);
        }


        private void OnEnable()
        {
            // Added on each enable and removed in OnDisable, so pushes are handled only while the
            // panel is active.
            Messenger<GameMSG_S2C_PushPresentInfo>.AddListener("OnRefreshPresentInfo", Reset);

            // Nothing is drawn on enable until present info exists; the first push draws it then.
            if(ClientPresent.Singleton.Info!=null)
                Reset(ClientPresent.Singleton.Info);
        }

        private void Reset(GameMSG_S2C_PushPresentInfo msg)
        {
            Reset(msg.InfoRolePresent);
        }

        private void OnDisable()
        {
            Messenger<GameMSG_S2C_PushPresentInfo>.RemoveListener("OnRefreshPresentInfo", Reset);
            if (m_waitingOtherInfo)
            {
                Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
                m_waitingOtherInfo = false;
            }
        }

        public void Reset(CRolePresentInfo info)
        {
            ShowPresentInfo(info);
            ShowSpecialInfo();
        }


        public void ShowPresentInfo(CRolePresentInfo info)
        {
            if(m_giftItemList == null)
            {
                m_giftItemList = new List<UI_CellGiftItem>();
            }

            int index = 0;

            // Sorting works on a copied list, so the dictionary's values are not reordered.
            var allInfos = new List<CPresentInfo>(info.MapPresent.Values);
            // The arguments are swapped for descending order: counts 5, 12, 3 sort to 12, 5, 3.
            allInfos.Sort((CPresentInfo info1, CPresentInfo info2)=> {
                return info2.Count.CompareTo(info1.Count);
            });

            m_CurrAllPresentInfo = allInfos;

            uint sumCount = 0;

            foreach (CPresentInfo t in allInfos)
            {
                // Each present is looked up by a linear scan of the config array; unmatched IDs
                // are logged and get no cell.
                Item_t_present _config = Array.Find(Config_t_present.Singleton.Array, p => p.f_PresentId == t.PresentID);
                if (_config == null)
                {
                    Debug.LogError("This is not a present, id: " + t.PresentID);
                    continue;
                }
                sumCount++;

                // index counts only presents that have a config, so with eight configured presents
                // the first six by count get cells.
                if (index < m_MaxGiftShowCount)
                {
                    // Cells are reused by position; when the pool is short, a new one is cloned
                    // from the template under the grid.
                    UI_CellGiftItem cell = (index < m_giftItemList.Count) ? m_giftItemList[index] : null;
                    if (!cell)
                    {
                        cell = m_giftTemp.Instantiate(m_grid.transform);
                        m_giftItemList.Add(cell);
                    }
                    cell.ShowAndReset(_config, t.Count);
                    index++;
                }
            }

            for (int j = index, length = m_giftItemList.Count; j < length; j++)
            {
                m_giftItemList[j].Hide();
            }

            m_grid.Reposition();

            bool haveGift = index > 0;
            m_labelNoGifts.cachedGameObject.SetActive(!haveGift);

            // The check counts every entry, including ones with no config: seven entries with one
            // unconfigured fill six cells and still show the button.
            bool moreGift = m_CurrAllPresentInfo.Count > m_MaxGiftShowCount;
            m_spriteMoreGift.cachedGameObject.SetActive(moreGift);
        }


        public void ShowSpecialInfo()
        {
            if (m_specialItemList == null)
            {
                m_specialItemList = new List<UI_CellSpecialItem>();
            }

            // The rank list is read on each draw and must be non-null; SetSpecialLabel and both
            // loops index into it.
            List<PopularityRankData> datas = ClientPlayer.Singleton.RankData;
            SetSpecialLabel(datas);

            // Supporter cells are reused and added, and cells beyond the current list are hidden.
            for (int i = 0; i < datas.Count; i++)
            {
                if (i < datas.Count)
                {
                    UI_CellSpecialItem cell = (i < m_specialItemList.Count) ? m_specialItemList[i] : null;
                    if (!cell)
                    {
                        cell = m_SpecialTemp.Instantiate(m_SpecialGrid.transform);
                        m_specialItemList.Add(cell);
                    }
                    cell.Show(datas[i]);
                }
            }
            // Pooled cells past the current rank count are deactivated instead of destroyed.
            for (int j = datas.Count; j < m_specialItemList.Count; j++)
            {
                m_specialItemList[j].gameObject.SetActive(false);
            }
            m_SpecialGrid.Reposition();
        }

        public void SetSpecialLabel(List<PopularityRankData> data)
        {
            bool isShowNO = false;

            if (data.Count > 0)
                isShowNO = true;

            // The supporter section is hidden for an empty rank list and no request is made.
            m_SpecialRoot.SetActive(isShowNO);
            if (isShowNO)
            {
                // Stored before the request so the reply filter in GetOtherPlayerInfoByIdRes can
                // match it.
                m_RoleID = data[0]._RoleID;
                if (data[0]._OtherPlayer != null)
                {
                    m_labelSpecial.text = data[0]._OtherPlayer.Name;
                }
                else
                {
                    // The listener is added at most once, but a fresh request is sent on every
                    // call while the name is missing.
                    if (!m_waitingOtherInfo)
                    {
                        Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
                        m_waitingOtherInfo = true;
                    }
                    ClientPlayer.Singleton.GetOtherPlayerInfoAsync(data[0]._RoleID);
                }
            }
        }

        private void GetOtherPlayerInfoByIdRes(OtherPlayerInfo otherPlayer)
        {
            // Replies for other roles leave the listener in place. It is removed when the
            // matching role's reply arrives or the panel is disabled.
            if (otherPlayer.RoleID != m_RoleID)
            {
                return;
            }

            // Only the matching reply removes the listener and clears the flag before setting the
            // name.
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
            m_waitingOtherInfo = false;
            m_labelSpecial.text = otherPlayer.Name;
        }
    }
}
