/*
 * Reward popup that shows item rewards as cells in rows of six. Create or ShowItemRewardWnd opens
 * it through UIManager with the item list as window data. OnShowWnd starts a coroutine that waits,
 * plays a sound, merges duplicate rewards and adds cells one at a time, scrolling the root up for
 * each row after the second. The click handlers that close the window are attached only after the
 * last cell, and closing sets a static flag that callers can read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_CreatReward : UI_AutoSortDepthWnd
    {
        static public void Create(List<UnityGMClient.RewardItemElem> itemList, UIFlag preFlag = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_create_role_new, UIFlag.ui_createrole_reward, preFlag, false, itemList);
        }

        [SerializeField]
        private int m_CellWidth = 200;
        /// <summary>
        /// Cells per row. Each cell's x position uses a literal 6, so changing this value alone
        /// misplaces cells.
        /// </summary>
        int maxLineCount = 6;

        [SerializeField]
        private Transform m_Root;

        [SerializeField]
        private GameObject m_Bg;

        [SerializeField]
        private UITexture m_rewardBg;

        private Common.ImageAssetItem m_imageAsset;

        WaitForSeconds interval = new WaitForSeconds(0.05f);
        [SerializeField]
        private UIDragScrollView m_Container;

        [SerializeField]
        private UIScrollView m_ScrollView;

        private int upY;
      
        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_createrole_reward; }
        }

        /// <summary>
        /// Static, so it outlives the window. It is reset on awake and set true when a click closes
        /// the window.
        /// </summary>
        static bool m_IsClickMask = false;

        public static bool IsClickMask
        {
            get { return m_IsClickMask; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_IsClickMask = false;
            InitAudio();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // The window starts with zero scale on X before the base show logic runs.
            gameObject.transform.localScale = new Vector3(0, 1, 1);

            base.OnShowWnd(wndData);

            // Runs on the shared UI coroutine host rather than on this component.
            UICoroutine.uiCoroutine.StartCoroutine(AddRewardItem(wndData));                      
        }

        System.Collections.IEnumerator AddRewardItem(UIWndData wndData)
        {
            yield return new WaitForSeconds(2.3f);
            PlayEffectAudio();
            List<RewardItemElem> items = (List<RewardItemElem>)wndData.ExData;
            List<RewardItemElem> itemList = new List<RewardItemElem>();

            for (int i = 0, j = items.Count; i < j; i++)
            {
                // Rewards with the same item id and m_nMatune are merged by summing counts.
                // Entries of id 5 with counts 1 and 2 show as one cell of 3.
                RewardItemElem find = itemList.Find((s) => { return s.m_nItemID == items[i].m_nItemID && s.m_nMatune == items[i].m_nMatune; });
                if (find == null)
                {
                    itemList.Add(items[i]);
                }
                else
                {
                    find.m_nCount += items[i].m_nCount;
                }
            }

            int rewardCount = itemList.Count;

            GameObject gridObj = null;

            
            int groupUpY = 105;
            int itemLeftX = 510;
            int groupHeight = 200;

            // A single row sits at y 0, and its left offset shrinks by a fifth of 510 for each
            // missing cell. For 3 items: 510 - 3*510/5 = 204, so cells sit at x -204, -4 and 196.
            if (rewardCount <= maxLineCount)
            {
                groupUpY = 0;
                itemLeftX = itemLeftX - (maxLineCount - rewardCount) *itemLeftX / 5;
            }

            // Two rows fit without dragging, so the drag area is switched off.
            if (rewardCount <= maxLineCount*2)
            {
                m_Container.enabled = false;
            }

            for (int i = 0; i < rewardCount; i++)
            {
                if (i % maxLineCount == 0)
                {
                    gridObj = new GameObject();
                    gridObj.layer = this.CachedGameObject.layer;
                    gridObj.transform.SetParent(m_Root, false);
                    // Rows start at y 105 and step down by 200: 105, -95, -295.
                    gridObj.transform.localPosition = new Vector3(0, (groupUpY - (i / maxLineCount) * groupHeight));
                    // From the third row on, the root slides up 20 units per frame until it has
                    // moved 200, keeping the new row in view.
                    if (i / maxLineCount >1)
                    {
                        while (upY<groupHeight)
                        {
                            m_Root.localPosition = m_Root.localPosition + Vector3.up * 20;
                            upY += 20;
                            yield return null;
                        }
                        upY = 0;
                    }
                }
                if (gridObj != null)
                {
                    var itemGo = NGUITools.AddChild(gridObj, GoodsItemCtrl.prefab);
                    itemGo.GetComponent<GoodsItemCtrl>().ShowCreatRole(ClientData.ClientItemData.CreateItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune), m_CellWidth);
                    itemGo.name = i.ToString();
                    itemGo.transform.localPosition = new Vector3(i % 6 * m_CellWidth - itemLeftX, 0);

                    // Cells are linked to the scroll view only when there are more than two rows,
                    // the case where the drag area stays on.
                    if (rewardCount > maxLineCount * 2)
                    {
                        itemGo.GetComponent<GoodsItemCtrl>().AddScrollView(m_ScrollView);
                    }
                    yield return interval;
                }
            }

            // Attached only after every cell is placed, so clicks during the reveal do not close
            // the window.
            UIEventListener.Get(m_Bg).onClick = OnClickBtnOK;
            UIEventListener.Get(m_Container.gameObject).onClick = OnClickBtnOK;
        }

        void InitAudio()
        {
            Common.AudioManager.InitAndroidAudio("getreward");
        }

        void PlayEffectAudio()
        {
            Common.AudioManager.PlayAndroidAudio("getreward", Common.eAudioChannel.Sound_Effect);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger.Broadcast("ItemRewardWndClose");
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }

        void OnClickBtnOK(GameObject go)
        {
            UIManager.HideUIWnd(UIFlag.ui_createrole_reward);
            m_IsClickMask = true;
        }

        public static void ShowItemRewardWnd(string strRewards, UIFlag preFlag = UIFlag.none)
        {

            List<GameHelper.RewardItem> RewardList = GameHelper.ParseRewards(strRewards);

            List<RewardItemElem> itemList = new List<RewardItemElem>();

            for (int i = 0; i < RewardList.Count; i++)
            {
                var item = RewardList[i];
                // The count is cast to ushort, so counts above 65535 wrap; hold time is cast to
                // int.
                RewardItemElem _item = new RewardItemElem { m_nItemID = item.ItemID, m_nCount = (ushort)item.ItemCount, m_nMatune = (int)item.HoldTime };
                itemList.Add(_item);
            }

            // Opens with UIFlag.ui_vip as the previous window.
            Create(itemList, UIFlag.ui_vip);
        }
    }
}
