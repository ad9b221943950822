/*
 * Shows a scrolling list of reward items beside a rendered preview of the player's character, on
 * which equipment can be tried on and off. OnShowWnd takes the item IDs from the window data,
 * prepares the row cells once, resets the try-on state and starts ShowModel, which waits for the
 * character model to load. The wrap-content helper fills rows through OnInitializeItem.
 * OnClickItem updates the selection on every row; for equipment it also runs the item through the
 * fitting logic, changes the model's costumes, reapplies the mount state and refreshes every row.
 * OnHideWnd destroys the model and clears the try-on state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NewPlayer;
using ClientData;
namespace Modules.UI
{
    public class UI_CommonRewardPreviewWnd : UIWndBase
    {
        #region 组件变量
        [SerializeField] private UITexture m_TxBG;
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnRefreshModel;
        [SerializeField] private GameObject m_PrefabCellRow;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField] private UIScrollView m_CellView;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] private UISprite m_BtnRideDown;

        /// <summary>
        /// Number of item IDs, handed to the wrap-content helper as its item range.
        /// </summary>
        private int m_MaxDataCount;
        /// <summary>
        /// ID of the selected item; starts at 0, and clicking the same item again leaves the
        /// selection unchanged.
        /// </summary>
        private uint m_NowSelectedID;
        /// <summary>
        /// Row components created once from m_PrefabCellRow, indexed by the wrap index the helper
        /// passes to OnInitializeItem.
        /// </summary>
        private List<UI_CommonRewardPreviewRow> m_ListItemRow = new List<UI_CommonRewardPreviewRow>();
        /// <summary>
        /// Item IDs shown in the list; replaced only when CurrData is non-null, otherwise the
        /// previous list stays.
        /// </summary>
        private List<uint> m_ListItemID = new List<uint>();
        /// <summary>
        /// Tracks which clothes are tried on against the originally equipped set; rebuilt by
        /// InitData on every show and by the refresh button.
        /// </summary>
        private BagFittingClothesLogic m_FittingClothes;
        private Common.ImageAssetItem m_ModelBGElem;
        Common.ImageAssetItem imageAssetItem;
        /// <summary>
        /// Preview model; assigned only in the ShowModel load callback and destroyed in OnHideWnd.
        /// </summary>
        private UIPlayer selfCharacter;
        /// <summary>
        /// Preview parameters; a null ExData leaves the previous value in place.
        /// </summary>
        private ParamCommonCommonRewardPreview CurrData;
        #endregion
        #region 继承函数
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_common_reward_preview;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnRefreshModel).onClick = OnClickBtnRefreshModel;
            UIEventListener.Get(m_BtnRideDown.cachedGameObject).onClick = OnClickBtnRideDown;
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_FittingClothes = new BagFittingClothesLogic();
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            // The background is loaded once per window instance; OnHideWnd does not release it, so
            // later showings reuse the texture.
            if (imageAssetItem == null)
            {
                imageAssetItem = new Common.ImageAssetItem("UI_BG/", "BG_Mall", true, false);
                imageAssetItem.Load(() =>
                {
                    m_TxBG.mainTexture = imageAssetItem.TexObject;
                });
            }
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // The `as` cast yields null when ExData is of another type, and the ID list below
                // then keeps its previous contents.
                CurrData = wndData.ExData as ParamCommonCommonRewardPreview;
            }
            if (CurrData != null)
            {
                m_ListItemID = CurrData.itemIdList;
            }
            m_MaxDataCount = m_ListItemID.Count;
            // Row cells are instantiated only on the first showing and reused afterwards; cells
            // without a UI_CommonRewardPreviewRow component are skipped.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                List<GameObject> listObj = m_WrapContentHelp.PrepareCell(m_PrefabCellRow);
                for (int i = 0, max = listObj.Count; i < max; ++i)
                {
                    UI_CommonRewardPreviewRow widget = listObj[i].GetComponent<UI_CommonRewardPreviewRow>();
                    if (widget)
                    {
                        m_ListItemRow.Add(widget);
                    }
                }
            }
            // 申请脱戴口
            m_FittingClothes.InitData();
            // Limits the wrap content to m_MaxDataCount items, then moves the panel and its cells
            // back to the start of the list.
            m_WrapContentHelp.SetItemRange(m_MaxDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();
            // The ride toggle is offered only when the originally equipped set includes a vehicle;
            // the model then starts mounted with a white button. Without a vehicle, isRideOn keeps
            // its last value.
            if(m_FittingClothes.HasClothInOrigin(ItemCloth_3rdType.Vehicle))
            {
                isRideOn = true;
                m_BtnRideDown.color = Color.white;
                m_BtnRideDown.cachedGameObject.SetActive(true);
            }else
            {
                m_BtnRideDown.cachedGameObject.SetActive(false);
            }
            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
        }

        private IEnumerator ShowModel()
        {
            // A wait indicator covers the window until the model callback sets isLoad; the loop
            // below polls once per frame.
            UIMessageMgr.ShowMsgWait(true);
            bool isLoad = false;
            // 获取用户latestEquipCloth
            Common.AppInterface.GUIModule.ShowUIPlayer(ClientPlayer.Singleton.RoleInfo.ModelID, ClientClothGroups.Singleton.GetCurrentEquipedCloth(), (result) =>{
                isLoad = true;
                selfCharacter = result;
                // The render camera takes the size of the character texture widget.
                selfCharacter.CreateRoleCamera(m_CharacterCtrl.ui_Tx.width, m_CharacterCtrl.ui_Tx.height);
                m_CharacterCtrl.TargetPlayer = selfCharacter;
            }, ClientSpirit.Singleton.LeadingSpirit, false, true, true);
            while(!isLoad)
                yield return null;
            
            UIMessageMgr.ShowMsgWait(false);
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex selects the recycled row; the row receives the helper's index range, the
            // whole ID list and this window.
            m_ListItemRow[wrapIndex].InitData(minIndex, maxIndex, m_ListItemID, this);
        }

        /// <summary>
        /// Answers from the fitting logic's state, not from the model.
        /// </summary>
        public bool IsTryOnByItem(ClientItemData item)
        {
            return m_FittingClothes.IsTryOn(item);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if(selfCharacter != null)
            {
                // The model is removed from the player manager by its number; the next showing
                // builds a new one.
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;
            // Pairs with InitData in OnShowWnd, so each showing starts from the currently equipped
            // clothes.
            m_FittingClothes.CleanData();
        }

        public void OnClickItem(ClientItemData item)
        {
            // Rows are re-highlighted only when the clicked ID differs from the current selection.
            if (!m_NowSelectedID.Equals(item.ItemID))
            {
                m_NowSelectedID = item.ItemID;
                for (int i = 0, max = m_ListItemRow.Count; i < max; i++)
                {
                    m_ListItemRow[i].RefreshIsSelected(m_NowSelectedID);
                }
            }
            // Only equipment changes the preview. TryOnCloth decides whether the click puts the
            // item on or takes it off; any other result leaves the model's costumes as they are.
            if(item.IsEquip())
            {
                TryClothType result = m_FittingClothes.TryOnCloth(item);
                if(result == TryClothType.TryOn)
                {
                    // 穿戴新衣服
                    selfCharacter.PutOnOneCostumes(item);
                }
                else if(result == TryClothType.TryOff)
                {
                    // 脱去衣服
                    selfCharacter.PutOffOneCostumes(item, false);
                }
                // 刷新载具
                RefreshRideOnState();

                // Every row re-evaluates its equipped state after the try-on state changed.
                for (int i = 0, max = m_ListItemRow.Count; i < max; i++)
                {
                    m_ListItemRow[i].RefreshClothEquipedType(this);
                }
            }
        }
        #endregion
        #region 事件绑定
        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
        private void OnClickBtnRefreshModel(GameObject go)
        {
            // Restores the model to the currently equipped clothes, rebuilds fitting data from
            // scratch with CleanData then InitData, then reapplies the mount state and redraws
            // every row.
            selfCharacter.ChangeAllCostumes(ClientClothGroups.Singleton.GetCurrentEquipedCloth());
            m_FittingClothes.CleanData();
            m_FittingClothes.InitData();
            RefreshRideOnState();
            m_WrapContentHelp.UpdateAllItem();
        }
         #endregion

        /// <summary>
        /// Reward type of the current preview, or None when no preview parameter has been received.
        /// </summary>
        public eCommonRewardPreview CurreCommonRewardPreviewType
        {
            get
            {
                if (CurrData != null)
                {
                    return CurrData.rewardType;
                }
                return eCommonRewardPreview.None;
            }
        }
        #region 骑乘载具按钮
        /// <summary>
        /// Mount state of the preview model; true by default and flipped by the ride button.
        /// </summary>
        private bool isRideOn = true;
        private void OnClickBtnRideDown(GameObject go)
        {
            // The toggle is ignored until the model has loaded.
            if(selfCharacter != null)
            {
                isRideOn = !isRideOn;
                RefreshRideOnState();
            }
        }

        /// <summary>
        /// Applies isRideOn to the model and tints the button white when mounted, black when
        /// dismounted; dismounting also calls CheckCanFly. Needs selfCharacter to be loaded.
        /// </summary>
        private void RefreshRideOnState()
        {
            if(isRideOn)
            {
                selfCharacter.RideOnVehicle();
                m_BtnRideDown.color = Color.white;
            }else
            {
                selfCharacter.RideDownVehicle();
                selfCharacter.CheckCanFly();
                m_BtnRideDown.color = Color.black;
            }
        }
        #endregion
    }
}
