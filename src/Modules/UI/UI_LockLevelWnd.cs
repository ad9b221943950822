/*
 * Shows the growth-line window: one cell per function whose reward is still unclaimed, plus
 * details for the selected function (unlock level, description, building image, preview items and
 * reward items). OnShowWnd loads the background once, builds the cells from the function id passed
 * in the window data, and starts two UI effects; OnHideWnd releases the background, effects and
 * building image. Selecting a cell sets m_FuncId and m_BuildingType, which the claim and go-to
 * buttons use. After a successful claim the window either closes, when every reward is taken, or
 * rebuilds the list and selects the next function.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using Common;
using static Modules.UI.WorldMapView;
using static Common.AppInterface;

namespace Modules.UI
{
    public sealed class UI_LockLevelWnd : UIWndBase
    {
        #region
        [SerializeField]
        private UITexture m_TextureBg = null;
        [SerializeField]
        private GameObject m_CellRoot = null;
        [SerializeField]
        private UIGrid m_Grid = null;
        [SerializeField]
        private GameObject m_PrefabCell = null;
        [SerializeField]
        private UILabel m_LblSelectLv = null;
        [SerializeField]
        private UILabel m_LblSelectDes = null;
        [SerializeField]
        private GameObject m_BtnConfirmGet = null;
        [SerializeField]
        private BoxCollider m_BoxCollConfirmGet = null;
        [SerializeField]
        private UISprite m_SpriteConfirm = null;
        [SerializeField]
        private GameObject m_BtnBack = null;
        [SerializeField]
        private GameObject m_CellPreviewRoot = null;
        [SerializeField]
        private float m_ScalePreview = 0.84f;
        [SerializeField]
        private GameObject grid = null;
        [SerializeField]
        private UIScrollBar m_ScrollBar;
        [SerializeField]
        private UIGrid m_GridPreview = null;
        [SerializeField]
        private UIScrollView m_ScrollPreview = null;
        [SerializeField]
        private GameObject m_CellRewardRoot = null;
        [SerializeField]
        private UIGrid m_GridReward = null;
        [SerializeField]
        private UIScrollView m_ScrollReward;
        [SerializeField]
        private UITexture m_ModelTexture = null;
        [SerializeField]
        private float m_ScaleReward = 0.84f;
        [SerializeField]
        private GameObject m_BtnGoto = null;
        [SerializeField]
        private GameObject m_Level = null;
        [SerializeField]
        private GameObject m_ObjEffect = null;
        [SerializeField]
        private GameObject m_ObjEffect1 = null;


        #endregion

        private ImageAssetItem m_AssetBg = null;
        private ImageAssetItem m_AssetModel = null;
        private List<UI_Cell_LockLevel> m_ListCell = new List<UI_Cell_LockLevel>();
        private List<GoodsItemCtrl> m_Preveiws = new List<GoodsItemCtrl>();
        private List<ClientData.ClientItemData> m_PreveiwsItemData = new List<ClientData.ClientItemData>();
        private List<GoodsItemCtrl> m_Rewards = new List<GoodsItemCtrl>();
        private uint m_FuncId = 0;
        private BuildingType m_BuildingType;
        private EffectAssetItem mSlidingAsset = null;
        private GameObject mSlidingEffect = null;
        private EffectAssetItem mSlidingAsset1 = null;
        private GameObject mSlidingEffect1 = null;



        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_lock_level;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnConfirmGet).onClick = ClickConfirmGet;
            UIEventListener.Get(m_BtnBack).onClick = ClickBack;
            UIEventListener.Get(m_BtnGoto).onClick = ClickGoto;

            // The left-top and center-left anchors get the left safe-area component, and the
            // center-right anchor gets the right one.
            SafeArea.AddComponent(transform.Find("Panel_30/Anchor_LT"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_30/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_30/Anchor_CR"), ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The background loads only when no handle is held; OnHideWnd clears it, so each fresh
            // show reloads it once.
            if (m_AssetBg == null)
            {
                m_AssetBg = new ImageAssetItem("UI_BG/", "BG_Lock_Level", true);
                m_AssetBg.Load(() =>
                {
                    m_TextureBg.mainTexture = m_AssetBg.TexObject;
                });

            }
            // ExData must carry the function id to select; the unboxing cast throws if it holds
            // anything other than a boxed uint.
            ShowLockLevel((uint)wndData.ExData);
            ShowEffect();
        }

        /// <summary>
        /// Each of the two effects is loaded and instantiated at most once per show, because a
        /// non-null asset handle blocks a second load until OnHideWnd nulls it. Each instance is
        /// parented under its anchor object with its local transform reset, and given a
        /// UIParticlesEffectAutoSort component.
        /// </summary>
        public void ShowEffect()
        {
            if (mSlidingAsset == null)
            {
                mSlidingAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_003");
                mSlidingAsset.Load(() =>
                {
                    mSlidingEffect = UnityEngine.Object.Instantiate(mSlidingAsset.Prefab) as GameObject;
                    mSlidingEffect.transform.parent = m_ObjEffect.transform;
                    mSlidingEffect.transform.localPosition = UnityEngine.Vector3.zero;
                    mSlidingEffect.transform.localRotation = UnityEngine.Quaternion.identity;
                    mSlidingEffect.transform.localScale = UnityEngine.Vector3.one;
                    mSlidingEffect.AddComponent<UIParticlesEffectAutoSort>();
                    mSlidingEffect.SetActive(true);
                });
            }
            if (mSlidingAsset1 == null)
            {
                mSlidingAsset1 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_004");
                mSlidingAsset1.Load(() =>
                {
                    mSlidingEffect1 = UnityEngine.Object.Instantiate(mSlidingAsset1.Prefab) as GameObject;
                    mSlidingEffect1.transform.parent = m_ObjEffect1.transform;
                    mSlidingEffect1.transform.localPosition = UnityEngine.Vector3.zero;
                    mSlidingEffect1.transform.localRotation = UnityEngine.Quaternion.identity;
                    mSlidingEffect1.transform.localScale = UnityEngine.Vector3.one;
                    mSlidingEffect1.AddComponent<UIParticlesEffectAutoSort>();
                    mSlidingEffect1.SetActive(true);
                });
            }
        }


        public override void OnHideWnd()
        {
            // Both the asset handle and the spawned instance are destroyed and the handle is
            // nulled, which lets the next show start the effects and background load over.
            base.OnHideWnd();
            if (m_AssetBg != null)
            {
                m_AssetBg.Destroy();
                m_AssetBg = null;
            }
            if (mSlidingAsset != null)
            {
                mSlidingAsset.Destroy();
                mSlidingAsset = null;
                GameObject.Destroy(mSlidingEffect);
            }
            if (mSlidingAsset1 != null)
            {
                mSlidingAsset1.Destroy();
                mSlidingAsset1 = null;
                GameObject.Destroy(mSlidingEffect1);
            }

            DestroyModel();
        }

        /// <summary>
        /// Releases the current building image, if any; ShowSelect calls this before loading a new
        /// one, so only one image handle is held.
        /// </summary>
        private void DestroyModel()
        {
            if (m_AssetModel != null)
            {
                m_AssetModel.Destroy();
                m_AssetModel = null;
            }
        }

        /// <summary>
        /// Claims the reward for the selected function. The callback broadcasts RefreshGrowthLine
        /// and takes the next function id from ClientPlayer. It then closes the window when
        /// GrowthLineGetAll is set, or rebuilds the list with that id selected.
        /// </summary>
        private void ClickConfirmGet(GameObject go)
        {
            CSingleton<ClientPlayer>.Singleton.SendMsgGetGrowthLineReward(m_FuncId,
                (funcId) =>
                {
                    Common.Messenger.Messenger.Broadcast("RefreshGrowthLine");
                    m_FuncId = CSingleton<ClientPlayer>.Singleton.GrowthLineFuncId;
                    if (CSingleton<ClientPlayer>.Singleton.GrowthLineGetAll)
                    {
                        UIManager.HideUIWnd(UIID);
                    }
                    else
                    {
                        ShowLockLevel(m_FuncId, true);
                    }
                });
        }

        private void ClickBack(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Rebuilds the list from ClientPlayer's unclaimed function ids and marks the cell whose id
        /// equals funcId. Cells are pooled: all are hidden, the pool only grows to the current
        /// count, and the first count cells are shown again, so cells left over from a longer
        /// earlier list stay hidden. With showSelect set, the detail panel is also filled for
        /// m_FuncId, which ClickConfirmGet has just set.
        /// </summary>
        private void ShowLockLevel(uint funcId, bool showSelect = false)
        {
            var configGrowthLine = Config_t_growth_line.Singleton;
            var curRoleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            var unGetFuncIds = CSingleton<ClientPlayer>.Singleton.GrowthLineUnGetRewardFuncIds;
            var count = unGetFuncIds.Count;
            for (int i = 0; i < m_ListCell.Count; i++)
            {
                m_ListCell[i].Hide();
            }
            //创建Cell
            for (int i = 0; i < count; i++)
            {
                if (m_ListCell.Count <= i)
                {
                    GameObject cell = NGUITools.AddChild(m_CellRoot, m_PrefabCell);
                    m_ListCell.Add(cell.GetComponent<UI_Cell_LockLevel>());
                }
            }
            //显示数据
            var pos = 0;
            for (int i = 0; i < count; i++)
            {
                var itemGrowthLine = configGrowthLine.GetGrowthLineByFuncId(unGetFuncIds[i]);
                var isSelect = itemGrowthLine.f_FuncID == funcId;
                if (isSelect)
                {
                    pos = i;
                }
                // The config building name goes through GetBuildName before Enum.Parse, which
                // throws if the resulting name is not a BuildingType member.
                BuildingType buildType = (BuildingType)Enum.Parse(typeof(BuildingType), GetBuildName(itemGrowthLine.f_BuildingName));
                // Each cell's callback stores the building type before calling ShowSelect, so the
                // go-to button opens the building of the cell last picked.
                m_ListCell[i].Show(isSelect, itemGrowthLine.f_FuncID, itemGrowthLine.f_IconName, itemGrowthLine.f_FuncName,buildType, (id, type) =>
                {
                    m_BuildingType = type;
                    ShowSelect(id);
                });
            }
            if (showSelect)
            {
                Item_t_growth_line itemGrowthLine = configGrowthLine.GetGrowthLineByFuncId(m_FuncId);
                m_BuildingType =(BuildingType)Enum.Parse(typeof(BuildingType),GetBuildName(itemGrowthLine.f_BuildingName));
                ShowSelect(m_FuncId);
            }
            m_Grid.Reposition();
            // The scroll position is the selected cell's share of the list, pushed a further 0.1
            // when past the middle: pos 6 of 10 gives 0.7, and pos 2 of 10 gives 0.2.
            var pre = (float)pos / count;
            m_ScrollBar.value = (pre > 0.5f) ? (pre+0.1f) : pre;
        }

        /// <summary>
        /// Maps a config building name to the BuildingType member name used for it. The mapping is
        /// applied once, so "Home" becomes "DanceRegiment" while a config "DanceRegiment" becomes
        /// "Idol"; any other name passes through unchanged.
        /// </summary>
        private string GetBuildName(string buildName)
        {
            switch (buildName)
            {
                case "Home":
                    return "DanceRegiment";
                case "DanceRegiment":
                    return "Idol";
                default:
                    return buildName;
            }
        }

        /// <summary>
        /// Fills the detail panel for the function id and records it as m_FuncId for the claim
        /// button.
        /// </summary>
        private void ShowSelect(uint id)
        {
            m_FuncId = id;
            var configGrowthLine = Config_t_growth_line.Singleton;
            var curRoleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            var unGetFuncIds = CSingleton<ClientPlayer>.Singleton.GrowthLineUnGetRewardFuncIds;
            var itemGrowthLine = configGrowthLine.GetGrowthLineByFuncId(id);
            m_LblSelectLv.text = itemGrowthLine.f_UnlockLevel.ToString();
            m_LblSelectDes.text = itemGrowthLine.f_FuncDes;
            // A reward is claimable only when it is still unclaimed and the role level has reached
            // the unlock level; for example, level 20 against unlock 20 qualifies. When claimable,
            // the confirm sprite is white, its collider accepts clicks and the go-to button shows.
            // Otherwise the sprite is grey, the collider is off and the level object shows
            // instead.
            var canGet = unGetFuncIds.Contains(id) && curRoleInfo.Level >= itemGrowthLine.f_UnlockLevel;
            m_SpriteConfirm.color = canGet ? Color.white : Color.gray;
            m_BoxCollConfirmGet.enabled = canGet;
            m_BtnGoto.SetActive(canGet);
            m_Level.SetActive(!canGet);


            DestroyModel();
            // The image is scaled by the configured building size and stays disabled until its
            // texture finishes loading, so the old texture is not shown in the meantime.
            m_ModelTexture.transform.localScale = Vector3.one * itemGrowthLine.f_BuildingSize;
            m_ModelTexture.enabled = false;
            m_AssetModel = new ImageAssetItem("GrowthLine", itemGrowthLine.f_BuildingName, true);
            m_AssetModel.Load(() =>
            {
                m_ModelTexture.enabled = true;
                m_ModelTexture.mainTexture = m_AssetModel.TexObject;
            });

            ShowPreview(id, curRoleInfo.RoleSex);
            ShowReward(id, curRoleInfo.RoleSex);
        }

        /// <summary>
        /// Shows the suit items previewed for this function and sex, reusing a pool of item
        /// controls that only grows.
        /// </summary>
        private void ShowPreview(uint funcId, Sex_Type sexType)
        {
            var suitIds = Config_t_growth_line.Singleton.GetPreViews(funcId, sexType);
            m_PreveiwsItemData.Clear();
            for (int i = 0, count = suitIds.Count; i < count; i++)
            {
                var item = ClientItemData.CreateItem(suitIds[i], 1);
                m_PreveiwsItemData.Add(item);
            }
            // maxCnt is the larger and minCnt the smaller of the item count and pool size. With 3
            // items and 5 controls, indices 0-2 are refilled and 3-4 hidden; with 5 items and 2
            // controls, 0-1 are refilled and 2-4 created.
            var maxCnt = (suitIds.Count - m_Preveiws.Count) > 0 ? suitIds.Count : m_Preveiws.Count;
            var minCnt = (suitIds.Count - m_Preveiws.Count) > 0 ? m_Preveiws.Count : suitIds.Count;
            for (int i = 0; i < maxCnt; i++)
            {
                if (m_Preveiws.Count <= i)
                {
                    var itemCtrl = GoodsItemCtrl.Create(m_CellPreviewRoot);
                    itemCtrl.SetScale(m_ScalePreview);
                    itemCtrl.Show(m_PreveiwsItemData[i], false, bToggleShow: false);
                    itemCtrl.AddScrollView(m_ScrollPreview);
                    m_Preveiws.Add(itemCtrl);
                }
                else if (minCnt > i)
                {
                    m_Preveiws[i].Show(m_PreveiwsItemData[i],false, bToggleShow: false);
                }
                else
                {
                    m_Preveiws[i].Hide();
                }
            }
            m_GridPreview.Reposition();
        }

        /// <summary>
        /// Uses the same pooled layout as ShowPreview, applied to this function's reward items for
        /// the given sex, which are passed straight to the controls without building item data
        /// first.
        /// </summary>
        private void ShowReward(uint funcId, Sex_Type sexType)
        {
            var rewardItems = Config_t_growth_line.Singleton.GetRewardItems(funcId, sexType);
            var maxCnt = (rewardItems.Count - m_Rewards.Count) > 0 ? rewardItems.Count : m_Rewards.Count;
            var minCnt = (rewardItems.Count - m_Rewards.Count) > 0 ? m_Rewards.Count : rewardItems.Count;

            for (int i = 0; i < maxCnt; i++)
            {
                if (m_Rewards.Count <= i)
                {
                    var itemCtrl = GoodsItemCtrl.Create(m_CellRewardRoot);
                    itemCtrl.SetScale(m_ScaleReward);
                    itemCtrl.Show(rewardItems[i],false,false,true);
                    itemCtrl.AddScrollView(m_ScrollReward);
                    m_Rewards.Add(itemCtrl);
                }
                else if (minCnt > i)
                {
                    m_Rewards[i].Show(rewardItems[i],false,false,true);
                }
                else
                {
                    m_Rewards[i].Hide();
                }
            }
            m_GridReward.Reposition();
        }

        /// <summary>
        /// Opens the building for the type last stored by a cell selection or a post-claim rebuild,
        /// passing this window's id along.
        /// </summary>
        private void ClickGoto(GameObject go)
        {
            GUIModule.WorldMapCtrl.OpenBuilding(m_BuildingType,UIID);
        }
    }
}
