/*
 * Runs a quick-select window for track cards belonging to a given role. OnShowWnd takes the role
 * ID from the window data and records whether it is the local player. When the window is ready,
 * RefreshItemList puts the owned track items first, moving the equipped one to the front only on
 * the first refresh after showing. It then appends a created item for every footprint config entry
 * that is not in the bag. UpdateContentItems maps wrap indices onto the owned list and then onto
 * the unowned one. Closing waits for the slide-out tween, and JudgeUseCard applies or clears a
 * track in the current cloth group.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using ClientData;
using EConfig;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_QuickTrackWnd : UIWndBase
    {
        [SerializeField]
        private TrackQuickItemCtrl[] actionCardCtrlArray = null;

        [SerializeField]
        private GameObject closeUIBtn = null;
        [SerializeField]
        private BackAndForthWindow tweenPos;

        [SerializeField]
        private UIWrapContent wrapContent;

        [SerializeField]
        private UI_TagManager tagManager;

        [SerializeField]
        private GameObject tagTrackGo;
        [SerializeField]
        private UIGrid gridTag;

        /// <summary>
        /// True when the shown role is the local player's own role.
        /// </summary>
        private bool isClickSelf = false;
        /// <summary>
        /// Role whose tracks are shown; it keeps its previous value when the window data carries no
        /// extra data.
        /// </summary>
        private uint currRoleId = 0;
        //背包里的轨迹卡片
        private List<ClientItemData> currActCardCfgList;
        //背包里没有的轨迹卡片
        private List<ClientItemData> trackShowList;
        /// <summary>
        /// Maps owned item IDs to bag items, used to find footprint configs the player lacks; if
        /// two bag entries share an ID, the later one stays.
        /// </summary>
        private Dictionary<uint, ClientItemData> currTrackDic;

        private UIPanel panel = null;

        /// <summary>
        /// Set on every show and cleared once an equipped track has been moved to the front, so
        /// later refreshes keep plain bag order.
        /// </summary>
        private bool isfirstRefresh = false;


        ////////////////////////////////////////////////////////////
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_track_quick;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeUIBtn).onClick = ClickCloseUIBtn;
            tagManager.onChooseHandle += OnChangeTag;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // ExData is unboxed as uint, so it has to hold a boxed uint; a boxed value of any
                // other type throws here.
                currRoleId = (uint)wndData.ExData;
            }
            isClickSelf = currRoleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            tagTrackGo.SetActive(true);

            isfirstRefresh = true;
            gridTag.Reposition();
            if (null != tweenPos)
            {
                tweenPos.Show();
            }
            tagManager.SetSelectedIndex(1);
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            RefreshItemList();
        }

        ////////////////////////UI event///////////////////////////
        private void ClickCloseUIBtn(GameObject go)
        {
            HidePanel();
        }

        public void HidePanel()
        {
            if (null != tweenPos)
            {
                tweenPos.Hide();
            }
            Invoke("HideGameObj", 0.4f);
        }

        void HideGameObj()
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnChangeTag(int index)
        {
            // The tab index is not used; every tab shows the same track list.
            RefreshItemList();
        }

        private void RefreshItemList()
        {
            if (null == currActCardCfgList)
            {
                currActCardCfgList = new List<ClientItemData>();
                currTrackDic = new Dictionary<uint, ClientItemData>();
            }
            if (null == trackShowList)
            {
                trackShowList = new List<ClientItemData>();
            }
            panel = wrapContent.gameObject.GetComponentInParent<UIPanel>();
            ResetScView(panel);
            trackShowList.Clear();
            currActCardCfgList.Clear();
            currTrackDic.Clear();
            // The cleared list is replaced by the list returned from the bag filter, and the swap
            // below reorders that returned list.
            currActCardCfgList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfSpecial(ItemBagFilter_Special.Track);
            Item_t_footprint[] footAll = Config_t_footprint.Singleton.Array;
            for (int i = 0; i < currActCardCfgList.Count; ++i)
            {
                currTrackDic[currActCardCfgList[i].ItemID] = currActCardCfgList[i];
                // Only the first equipped item found is moved, and only on the first refresh after
                // showing; for example, with the equipped item at index 3, items 0 and 3 swap
                // places.
                if (currActCardCfgList[i].IsEquiped && isfirstRefresh)
                {
                    isfirstRefresh = false;
                    if (i != 0)
                    {
                        ClientItemData temp = currActCardCfgList[i];
                        currActCardCfgList[i] = currActCardCfgList[0];
                        currActCardCfgList[0] = temp;
                    }
                }
            }
            foreach (Item_t_footprint cfg in footAll)
            {
                // Footprint configs missing from the bag become created items, shown after all
                // owned ones.
                if (!currTrackDic.ContainsKey(cfg.f_ItemID))
                {
                    trackShowList.Add(ClientItemData.CreateItem(cfg.f_ItemID));
                }
            }
            NGUITools.SetActiveChildren(wrapContent.gameObject, false);
            ClearItemIcon();
            if (null != currActCardCfgList)
            {
                wrapContent.minIndex = 0;
                // Last valid index, that is owned plus unowned counts minus one; for 3 owned and 2
                // unowned tracks this gives 4.
                wrapContent.maxIndex = currActCardCfgList.Count + trackShowList.Count - 1;
                // The row handler is attached on the first refresh rather than on awake; the null
                // check keeps it from being replaced later.
                if (null == wrapContent.onInitializeItem)
                {
                    wrapContent.onInitializeItem = UpdateContentItems;
                }
                wrapContent.UpdateAllItem();
            }
        }

        private void ResetScView(UIPanel panel)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }

        ///wrapContent Update Item
        private void UpdateContentItems(GameObject go, int index, int realIndex)
        {
            TrackQuickItemCtrl ctrl = go.GetComponent<TrackQuickItemCtrl>();
            if (null == ctrl || currActCardCfgList == null)
            {
                return;
            }
            int count = currActCardCfgList.Count;
            // Indices outside both lists are ignored.
            if (realIndex >= (count + trackShowList.Count) || realIndex < 0)
            {
                return;
            }
            // Indices past the owned items map into the unowned list; with 3 owned tracks,
            // realIndex 4 shows trackShowList[1], marked as not owned.
            if (count == 0 || realIndex >= count)
            {
                ctrl.InitUI(trackShowList[realIndex - count], currRoleId, false, this);
            }
            else
            {
                ctrl.InitUI(currActCardCfgList[realIndex], currRoleId, true, this);
            } 
        }

        private void ClearItemIcon()
        {
            TrackQuickItemCtrl[] ctrls = wrapContent.GetComponentsInChildren<TrackQuickItemCtrl>();
            if (ctrls != null)
            {
                for (int i = 0; i < ctrls.Length; i++)
                {
                    ctrls[i].Clear();
                }
            }
        }

        /// <summary>
        /// roleID is not read; both branches change the current cloth group, passing 0 for the slot
        /// when the track is already in it and the track's SingleID otherwise.
        /// </summary>
        public static void JudgeUseCard(uint roleID, ClientItemData trackConfig)
        {
            if (CSingleton<ClientClothGroups>.Singleton.IsInCurrentClothGroup(trackConfig.ItemID))
            {
                CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(0, (ItemCloth_3rdType)trackConfig.GetClothPos()));
                return;
            }
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(trackConfig.SingleID, (ItemCloth_3rdType)trackConfig.GetClothPos()));
        }
    }
}
