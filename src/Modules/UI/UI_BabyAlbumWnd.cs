/*
 * Shows the player's baby travel photos as an album of pages, with a share panel for one chosen
 * photo. OnShowWnd loads three background textures, reads the page-1 photo ids saved in
 * PlayerPrefs and requests page 1. Each request clears the photo slots and asks ClientBaby for a
 * zero-based page of six. OnGetAlbumSuc works out the page count, clamps the current page through
 * UpdatePreAndNextBtn, and asks again for the last page if the reply was past the end. Photos on
 * page 1 that were not saved earlier are marked new. Sharing captures the screen, calls the SDK
 * share and may claim a daily reward; deleting reloads the current page.
 */
using System.Collections.Generic;
using Common;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_BabyAlbumWnd : UIWndBase
    {

        [SerializeField]
        private GameObject m_backBtn;

        [SerializeField]
        private UITexture m_bg;

        [SerializeField]
        private UI_Baby_AlbumItem[] m_uiItemArray;

        [SerializeField]
        private GameObject m_nextBtn;

        [SerializeField]
        private GameObject m_preBtn;

        [SerializeField]
        private UILabel m_pageLabel;

        [SerializeField]
        private GameObject m_noHint;

        [SerializeField]
        private GameObject m_sharePanel;

        [SerializeField]
        private UITexture m_shareBg;

        [SerializeField]
        private UITexture m_shareLogo;

        [SerializeField]
        private UISprite m_shareBorder;

        [SerializeField]
        private UISprite m_shareLevel;

        [SerializeField]
        private UITexture m_sharePhoto;

        [SerializeField]
        private UITexture m_shareBaby;

        [SerializeField]
        private UI_CurrencyItem[] m_currencyItems;

        [SerializeField]
        private GameObject m_shareTip;

        [SerializeField]
        private GameObject m_shareBtn;

        [SerializeField]
        private GameObject m_deleteBtn;

        [SerializeField]
        private UI_Baby_ShareCamera m_camera;

        private ImageAssetItem m_bgAssetImage;
        private ImageAssetItem m_shareAssetImage;
        private ImageAssetItem m_logoAssetImage;

        /// <summary>
        /// One-based page number shown now. Only UpdatePreAndNextBtn sets it, from the page in the
        /// server reply, clamped to 1..m_allPage.
        /// </summary>
        private uint m_curPage;

        /// <summary>
        /// Used as the page size in every album request and as the number of PlayerPrefs slots read
        /// for new-photo checks.
        /// </summary>
        private static byte m_perPageCount = 6;

        /// <summary>
        /// Album capacity from the first row of the baby constant config. It is used only as the
        /// right-hand number of the page label.
        /// </summary>
        private uint m_maxPhotoCount;
        /// <summary>
        /// Total page count from the last reply. Both branches of OnGetAlbumSuc set it to at least
        /// 1.
        /// </summary>
        private uint m_allPage;
        /// <summary>
        /// Photo id of the last clicked slot. The delete button sends this id.
        /// </summary>
        private uint m_selectId;

        /// <summary>
        /// Ids of page-1 photos saved by an earlier opening, plus ids clicked on page 1 during this
        /// opening. Any id in the list is not treated as new.
        /// </summary>
        private List<int> m_oldPhotoIdList = new List<int>();

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_album, UIFlag.none, false);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_baby_album;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            // A click on the share panel object closes it and releases the photo textures it
            // shows.
            UIEventListener.Get(m_sharePanel).onClick = HideSharePanel;
            UIEventListener.Get(m_nextBtn).onClick = NextPage;
            UIEventListener.Get(m_preBtn).onClick = PrePage;

            UIEventListener.Get(m_backBtn).onClick = delegate (GameObject go) {
                Close();
            };

            UIEventListener.Get(m_deleteBtn).onClick = delegate (GameObject go) {
                // The reply goes to OnDeletePhoto, which reloads the page when the result code is
                // 0.
                CSingleton<ClientBaby>.Singleton.DeletePhoto(m_selectId, OnDeletePhoto);
            };

            UIEventListener.Get(m_shareBtn).onClick = delegate (GameObject go) {
                // The buttons and tip are hidden while the capture runs and turned back on in its
                // callback, so they stay out of the captured image.
                m_shareBtn.SetActive(false);
                m_deleteBtn.SetActive(false);
                m_shareTip.SetActive(false);
                // The rect starts at the origin and drops 100 px of width and 60 px of height. For
                // example, a 1920x1080 screen gives a 1820x1020 capture.
                StartCoroutine(m_camera.CaptureCamera(new Rect(0, 0, Screen.width - 100, Screen.height - 60), () =>
                {
                    m_shareBtn.SetActive(true);
                    m_deleteBtn.SetActive(true);
                    // The tip is shown again only while the daily first-share reward is still
                    // open.
                    if (CSingleton<ClientBaby>.Singleton.isFirstShareToday)
                    {
                        m_shareTip.SetActive(true);
                    }
                    // Passes the path BabyShare.png under persistentDataPath to the share call,
                    // with the baby share type.
                    DraritoSDKManager.Singleton.share(GameConfig.ShareType.BABY, Application.persistentDataPath + "/BabyShare.png");
                    Analysis.AnalysisManager.TrackCommonEvent(Analysis.AnalysisEventType.LEVEL_UP);
                    // Runs in the same callback right after share is called. The success tip and
                    // the reward claim do not wait for any result from the share.
                    SharedSuceess();
                }));
            };

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_15/Anchor_TL"), ESafeArea.Left);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            for (int i = 0; i < m_uiItemArray.Length; i++)
            {
                // The click callback is set again on every show, so every slot reports clicks to
                // this window.
                m_uiItemArray[i].photoClickCallback = OnPhotoClickCallback;
            }

            // The three textures are created new on each show and released in OnHideWnd. Each load
            // callback sets its texture only when loading finishes.
            m_bgAssetImage = new ImageAssetItem("Baby/", "albumBg", false, false);
            m_bgAssetImage.Load(() =>
            {
                m_bg.mainTexture = m_bgAssetImage.TexObject;
            });

            m_shareAssetImage = new ImageAssetItem("Baby/", "shareBg", false, false);
            m_shareAssetImage.Load(() =>
            {
                m_shareBg.mainTexture = m_shareAssetImage.TexObject;
            });

            m_logoAssetImage = new ImageAssetItem("Baby/", "LOGO", false, false);
            m_logoAssetImage.Load(() =>
            {
                m_shareLogo.mainTexture = m_logoAssetImage.TexObject;
            });

            m_maxPhotoCount = Config_t_baby_constant.Singleton.Array[0].f_AlbumCapacity;

            m_oldPhotoIdList.Clear();
            // Keys with no saved value return 0, so on a first opening the list holds six zeros.
            for (int i = 0; i < m_perPageCount; i++)
            {
                m_oldPhotoIdList.Add(PlayerPrefs.GetInt("babyAblum_" + i, 0));
            }
            // Clears the new-photo flag on ClientBaby now that the album has been opened.
            CSingleton<ClientBaby>.Singleton.isHasNewPhoto = false;

            GetPhotoMsg(1);
        }

        private void OnGetAlbumSuc(GameMsg_S2C_BabyTravelPhotoRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");

            // For an empty album the page count is 1, the empty hint is shown and the capacity
            // label is hidden.
            if (res.count <= 0)
            {
                m_allPage = 1;
                m_noHint.SetActive(true);
                m_pageLabel.cachedGameObject.SetActive(false);
            }
            else
            {
                // Ceiling division by the page size. For example, 13 photos give (12)/6+1 = 3
                // pages, 6 give 1 page and 7 give 2 pages.
                m_allPage = (uint)(res.count - 1) / m_perPageCount + 1;
                m_pageLabel.text = string.Format(Localization.Get("相册容量：{0}/{1}"), res.count, m_maxPhotoCount);
                m_pageLabel.cachedGameObject.SetActive(true);
                m_noHint.SetActive(false);
            }

            // res.page is zero-based. Adding 1 turns it into the one-based page that
            // UpdatePreAndNextBtn clamps into m_curPage.
            UpdatePreAndNextBtn(res.page + 1);

            // A reply past the end is not drawn; the last page is requested instead. For example,
            // deleting the only photo on page 3 of 13 leaves 12 photos and 2 pages. The reload
            // reports page 3, which is greater than 2, so page 2 is fetched.
            if (res.count > 0 && res.page + 1 > m_allPage)
            {
                GetPhotoMsg(m_allPage);
                return;
            }

            for(int i = 0; i < res.photoList.Count; i++)
            {
                // Entry i fills slot i. Only page 1 can mark a photo as new, through isNewPhoto.
                m_uiItemArray[i].Init(res.photoList[i], isNewPhoto(res.photoList[i].photoId));

                if (m_curPage == 1)
                {
                    // Page-1 ids are saved under babyAblum_ plus the slot index, so the next
                    // opening counts them as seen. Slots past the end of a short page keep their
                    // older saved ids.
                    PlayerPrefs.SetInt("babyAblum_" + i, (int)res.photoList[i].photoId);
                }
            }
        }

        /// <summary>
        /// Returns true only on page 1, for an id found in neither the saved snapshot nor the
        /// clicked list. For example, with saved ids {5, 7}, photo 9 is new on page 1 but not on
        /// page 2.
        /// </summary>
        private bool isNewPhoto(uint photoId)
        {
            if (m_curPage == 1)
            {
                foreach (var oldId in m_oldPhotoIdList)
                {
                    if (oldId == photoId)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Appends without checking for duplicates. Repeated ids do not change the isNewPhoto
        /// lookup.
        /// </summary>
        private void AddOldPhoto(int id)
        {
            m_oldPhotoIdList.Add(id);
        }

        private void OnPhotoClickCallback(UI_Baby_AlbumItem uiItem)
        {
            m_selectId = uiItem.photoId;
            
            if (CSingleton<ClientBaby>.Singleton.isFirstShareToday)
            {
                m_shareTip.SetActive(true);
                // Reward list from row 1 of the share config. Item i goes to currency widget i.
                var list = GameHelper.ParseRewards(Config_t_facebook.Singleton.GetConfig(1).f_RewardID);
                for (int i = 0; i < list.Count; i++)
                {
                    m_currencyItems[i].Show(list[i]);
                }
            }else
            {
                m_shareTip.SetActive(false);
            }

            // Quality 2 picks the SSR sprites, 1 picks SR, and any other value picks R.
            if (uiItem.config.f_Quality == 2)
            {
                m_shareLevel.spriteName = "SSR";
                m_shareBorder.spriteName = "SSR_border";
            }
            else if (uiItem.config.f_Quality == 1)
            {
                m_shareLevel.spriteName = "SR";
                m_shareBorder.spriteName = "SR_border";
            }
            else
            {
                m_shareLevel.spriteName = "R";
                m_shareBorder.spriteName = "R_border";
            }
            m_sharePanel.SetActive(true);
            m_sharePhoto.mainTexture = uiItem.photoImage;
            m_shareBaby.mainTexture = uiItem.babyImage;
            m_shareBaby.transform.localScale = new Vector3(uiItem.scale, uiItem.scale);
            // The album item's baby offset is scaled by 1.71 to fit the larger share view. For
            // example, x = 100 becomes 171.
            m_shareBaby.transform.localPosition = new Vector3(uiItem.x * 1.71f, uiItem.y * 1.71f);

            // Clicking a page-1 photo adds it to the seen list, so a later reload in this opening
            // no longer marks it new.
            if (m_curPage == 1)
            {
                AddOldPhoto((int)m_selectId);
            }
        }

        /// <summary>
        /// Clears the shown textures along with hiding the panel. It is also called directly with a
        /// null argument.
        /// </summary>
        private void HideSharePanel(GameObject go)
        {
            m_sharePanel.SetActive(false);
            m_sharePhoto.mainTexture = null;
            m_shareBaby.mainTexture = null;
        }

        private void SharedSuceess()
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("分享成功"));

            if (CSingleton<ClientBaby>.Singleton.isFirstShareToday)
            {
                // The reward request is sent only while the first share of the day is still
                // unclaimed. Its reward list is shown in the item reward window.
                CSingleton<ClientBaby>.Singleton.SharePhoto((rewardList) => {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, rewardList);
                });
            }

            HideSharePanel(null);
        }

        private void NextPage(GameObject go)
        {
            // No upper bound is checked here. A page past the end is clamped when the reply
            // arrives.
            GetPhotoMsg(m_curPage + 1);
        }

        private void PrePage(GameObject go)
        {
            // UpdatePreAndNextBtn hides the previous button on page 1, so in normal use this runs
            // with m_curPage of at least 2.
            GetPhotoMsg(m_curPage - 1);
        }

        private void GetPhotoMsg(uint page)
        {
            // Slots are cleared before the request, so old photos are not shown while waiting. The
            // one-based page is sent zero-based.
            CleanPhoto();
            CSingleton<ClientBaby>.Singleton.GetAlbum(page - 1, m_perPageCount, OnGetAlbumSuc);
        }

        /// <summary>
        /// Sets m_curPage and the arrow buttons from the requested page and m_allPage. For example,
        /// with 3 pages: page 1 hides previous, page 2 shows both, and page 5 becomes 3 with next
        /// hidden.
        /// </summary>
        private void UpdatePreAndNextBtn(uint page)
        {
            if (m_allPage == 1)
            {
                m_curPage = 1;
                m_preBtn.SetActive(false);
                m_nextBtn.SetActive(false);
                return;
            }

            if (page <= 1)
            {
                m_curPage = 1;
                m_preBtn.SetActive(false);
                m_nextBtn.SetActive(true);
                return;
            }
            else if (page >= m_allPage)
            {
                m_curPage = m_allPage;
                m_preBtn.SetActive(true);
                m_nextBtn.SetActive(false);
                return;
            }
            else
            {
                m_curPage = page;
                m_preBtn.SetActive(true);
                m_nextBtn.SetActive(true);
                return;
            }
        }

        private void OnDeletePhoto(GameMsg_S2C_DeleteBabyTravelPhotoRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (res.code == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("照片删除成功"));
                HideSharePanel(null);
                // Reloads the current page. If it is now past the end, the reply clamps the
                // buttons and the last page is requested again.
                GetPhotoMsg(m_curPage);
            }
            else
            {
                // On failure the raw result code is shown as the tip text.
                UIMessageMgr.ShowMessageTips(res.code.ToString());
            }
        }

        private void CleanPhoto()
        {
            for (int i = 0; i < m_uiItemArray.Length; i++)
            {
                m_uiItemArray[i].Clean();
                m_uiItemArray[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each texture is released only if it was loaded, then dropped so the next show creates a
        /// new one.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_bgAssetImage != null)
            {
                m_bgAssetImage.Destroy();
                m_bgAssetImage = null;
                m_bg.mainTexture = null;
            }

            if (m_shareAssetImage != null)
            {
                m_shareAssetImage.Destroy();
                m_shareAssetImage = null;
                m_shareBg.mainTexture = null;
            }

            if (m_logoAssetImage != null)
            {
                m_logoAssetImage.Destroy();
                m_logoAssetImage = null;
                m_shareLogo.mainTexture = null;
            }

            CleanPhoto();
        }
    }
}
