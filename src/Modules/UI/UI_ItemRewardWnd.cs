/*
 * Shows the reward popup for a list of RewardItemElem. A coroutine waits briefly, merges duplicate
 * items, and may open a share window. It then lays the items out in groups of six, adding them one
 * by one and scrolling the root up from the third group onward. The dismiss handlers are bound
 * only after every item has appeared. On hide it releases the background, closes any share window,
 * and pops the next queued payload from waitToShowList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using System;
using ClientData;
using Common;

namespace Modules.UI
{
    /// <summary>
    /// 物品奖励界面   点击 继续 后关闭物品预览界面
    /// </summary>
    public  class UI_ItemRewardWnd : UI_AutoSortDepthWnd
    {
        #region UI

        [SerializeField] private Transform m_Root;
        [SerializeField] private GameObject m_Bg;
        [SerializeField] private GameObject m_btnFroGuide;
        [SerializeField] private UITexture m_rewardBg;
        [SerializeField] private UIDragScrollView m_Container;
        [SerializeField] private UIScrollView m_ScrollView;
        [SerializeField] private UITexture m_TexMask;
        [SerializeField] private GameObject m_BananTex;
        /// <summary>
        /// Horizontal spacing between cells in a row.
        /// </summary>
        [SerializeField] private int m_CellWidth = 200;
        #endregion

        private ImageAssetItem m_imageAsset;

        private bool isShowingShare = false;

        private int maxLineCount = 6;
        private WaitForSeconds interval = new WaitForSeconds(0.05f);
        /// <summary>
        /// Static so other code can check whether the popup was dismissed by a click; it is reset
        /// to false when the window awakes.
        /// </summary>
        private static bool m_IsClickMask = false;
        public static bool IsClickMask
        {
            get
            {
                return m_IsClickMask;
            }
        }

        public static void Create(List<RewardItemElem> itemList, UIFlag preFlag = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_item_reward, preFlag, itemList);
        }

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_item_reward;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_IsClickMask = false;

            InitAudio();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The background texture is loaded once and kept until OnHideWnd destroys it, so the
            // next show loads it again.
            if (m_imageAsset == null)
            {
                m_imageAsset = new ImageAssetItem("UI_BG/", "reward_lowbg");
                m_imageAsset.Load(new Action(() =>
                {
                    m_rewardBg.mainTexture = m_imageAsset.TexObject;
                }));
            }

            // Runs on the shared UI coroutine runner rather than on this window.
            UICoroutine.uiCoroutine.StartCoroutine(AddRewardItem(wndData));

            PlayEffectAudio();
        }

        /// <summary>
        /// Tracks how far the root has scrolled for the current group; it is set back to 0 after
        /// each 200-unit scroll.
        /// </summary>
        int upY = 0;
        /// <summary>
        /// Queue of pending reward payloads. After this window hides, the first entry is shown and
        /// removed.
        /// </summary>
        public static List<object> waitToShowList = new List<object>();
        IEnumerator AddRewardItem(UIWndData wndData)
        {
			yield return new WaitForSeconds(0.3f);

			 List<RewardItemElem> items = (List<RewardItemElem>)wndData.ExData;

            //相同的道具做一个合并显示
            List<RewardItemElem> itemList = new List<RewardItemElem>();
            for (int i = 0, max = items.Count; i < max; i++)
            {
                // Entries match when both item ID and expiry agree, and counts are added into the
                // first matching element. That element is the one from the incoming list, so its
                // own count changes.
                RewardItemElem elem = itemList.Find(s => s.m_nItemID == items[i].m_nItemID &&
                                                    s.m_nMatune == items[i].m_nMatune);
                if (elem == null)
                {
                    itemList.Add(items[i]);
                }
                else
                {
                    elem.m_nCount += items[i].m_nCount;
                }
            }


            bool isShare = false;
            for (int i = 0, max = itemList.Count; i < max; i++)
            {
                // Sharing is offered when any non-expiring reward is not a coin. It opens only
                // when the window was reached from the wishing well or constellation sand screens.
                if (itemList[i].m_nMatune == 0)//无过期时间的
                {
                    Item_t_item item = Config_t_item.Singleton.GetConfig(itemList[i].m_nItemID);
                    if (item != null && item.f_Type1 != (int)eItemOneType.ITEMONETYPE_COIN)//不是金币的分享
                    {
                        isShare = true;
                        break;
                    }
                }
            }

            if (isShare)
            {
                if (PreUIID == UIFlag.ui_wishingwell || PreUIID == UIFlag.ui_constellation_inject_sand)
                {
                    isShowingShare = true;
                    UI_CommonShareWnd.CreateUI(UIID, null);
                }

            }

            int rewardCount = itemList.Count;
            GameObject gridObj = null;
            int groupUpY = 105;
            int itemLeftX = 510;
            int groupHeight = 200;

            // With six or fewer items the single row is centred. For 3 items, itemLeftX = 510 -
            // 3*510/5 = 204, so cells sit at x -204, -4 and 196.
            if (rewardCount <= maxLineCount)
            {
                groupUpY = 0;
                itemLeftX -= (maxLineCount - rewardCount) * itemLeftX / 5;
                m_rewardBg.height = 300;
            }
            else
            {
                m_rewardBg.height = 600;
            }
            TweenPosition.Begin(m_BananTex, 0.3f, new Vector3(0, 14, 0));
            // Dragging is disabled for up to two rows, and cells join the scroll view only above
            // twelve items.
            if (rewardCount <= maxLineCount * 2)
            {
                m_Container.enabled = false;
            }

            for (int i = 0; i < rewardCount; ++i)
            {
                //物品六个一排

                if (i % maxLineCount == 0)
                {
                    gridObj = new GameObject();
                    gridObj.layer = CachedGameObject.layer;
                    gridObj.transform.SetParent(m_Root, false);
                    // Each group of six gets its own parent, 200 units below the previous group.
                    gridObj.transform.localPosition = new Vector3(0, groupUpY - i / maxLineCount * groupHeight);

                    if (i / maxLineCount > 1) //第三行开始移动
                    {
                        // From the third group on, the root moves up 20 units per frame until it
                        // has risen 200, which takes ten frames.
                        while (upY < groupHeight)
                        {
                            m_Root.localPosition += Vector3.up * 20;
                            upY += 20;
                            yield return null;
                        }
                        upY = 0;
                    }
                }

                if (gridObj != null)
                {
                    GameObject tgo = NGUITools.AddChild(gridObj, GoodsItemCtrl.prefab);
                    tgo.GetComponent<GoodsItemCtrl>().Show(ClientItemData.CreateItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune),false,true, true, false, 0, false, false, GoodsItemCtrl.goodItemStyle.Default);
                    tgo.name = i.ToString();
                    tgo.transform.localPosition = new Vector3(i % 6 * m_CellWidth - itemLeftX, 0);
                    if (rewardCount > maxLineCount * 2)
                    {
                        tgo.GetComponent<GoodsItemCtrl>().AddScrollView(m_ScrollView);
                    }
                    // Each cell appears 0.05 seconds after the previous one.
                    yield return interval;
                }
            }

            // Bound last, so the popup cannot be dismissed while items are still being added.
            UIEventListener.Get(m_Bg).onClick = OnClickBtnOK;
            UIEventListener.Get(m_btnFroGuide).onClick = OnClickBtnOK;
            UIEventListener.Get(m_Container.gameObject).onClick = OnClickBtnOK;
        }

        void InitAudio()
        {
            AudioManager.InitAndroidAudio("getreward");
        }

        void PlayEffectAudio()
        {
            AudioManager.PlayAndroidAudio("getreward", eAudioChannel.Sound_Effect);
        }

        /// <summary>
        /// Broadcasting ItemRewardWndClose lets listeners react to the popup closing.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger.Broadcast("ItemRewardWndClose");
            m_TexMask.mainTexture = null;
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }

            if (isShowingShare)
            {
                UI_CommonShareWnd.HideUI();
            }
            isShowingShare = false;
            UICoroutine.uiCoroutine.StartCoroutine(ShowNextRewardIE());           
        }

        //处理第一个的物品领取界面未退出，导致新物品领取弹框无法弹出问题
        IEnumerator ShowNextRewardIE()
        {
            yield return 0.3f;
            // Only one queued payload is shown per hide; the next one waits for that window to
            // hide in turn.
            if (waitToShowList.Count > 0)
            {
                UIManager.ShowUISync(UIFlag.ui_item_reward, waitToShowList[0]);
                waitToShowList.RemoveAt(0);
            }
        }

        void OnClickBtnOK(GameObject go)
        {
            //如果是炫彩孵化领取奖励，返回消息后需要孵化动画完全关闭，以下广播不用
            Messenger.Broadcast("Str_CloseHatchRewardWnd");
            UIManager.HideUIWnd(UIID);
            m_IsClickMask = true;

        }

        /// <summary>
        /// Converts a reward string parsed by GameHelper.ParseRewards into RewardItemElem entries.
        /// The count is cast to ushort, keeping only the low 16 bits. The popup opens with ui_vip
        /// as its previous window.
        /// </summary>
        public static void ShowItemRewardWnd(string strRewards, UIFlag preFlag = UIFlag.none)
        {
            List<GameHelper.RewardItem> rewarditemList = GameHelper.ParseRewards(strRewards);
            List<RewardItemElem> rewardElemList = new List<RewardItemElem>();
            for (int i = 0; i < rewarditemList.Count; ++i)
            {
                GameHelper.RewardItem t_RewardItem = rewarditemList[i];
                //奖励道具
                RewardItemElem rewardItemData = new RewardItemElem()
                {
                    m_nItemID = t_RewardItem.ItemID,
                    m_nCount = (ushort)t_RewardItem.ItemCount,
                    m_nMatune = (int)t_RewardItem.HoldTime,
                };
                rewardElemList.Add(rewardItemData);
            }

            UI_ItemRewardWnd.Create(rewardElemList,UIFlag.ui_vip);
        }
    }
}
