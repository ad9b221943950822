/*
 * Edits the outfit of one magic transformation cloth group, with a live preview character.
 * OnShowWnd reads the group id from the window data, asks the ClothGroups singleton to select that
 * group, and sets the title and background textures. The "SelectClothGroupRes" reply starts
 * loadModel, which spawns the preview, prepares the row cells and fills the item grid. Category
 * buttons change m_CurMainType and refill the grid. Item clicks toggle try-on through
 * m_FittingClothes and dress or undress the preview. The save and back paths send the fitting
 * result to UpdateClothGroup for curSelectGroupID, and OnHideWnd tears down the preview, textures,
 * row assets and listeners.
 */
using System.Collections;
using System.Collections.Generic;
using static Common.AppInterface;
using Common.Messenger;
using Logic;
using UnityEngine;
using System.Linq;
using NewPlayer;
using Resource_Module;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_MagicChangeClothWnd : UIWndBase
    {
        #region 序列化值
        [SerializeField]
        UITexture m_TxBG;

        [SerializeField]
        UITexture m_RightBG;

        [SerializeField]
        UICharacterTextureCtrl characterCtrl;

        [SerializeField]
        GameObject m_BtnGoBack;
        [SerializeField]
        UILabel m_labelName;
       
        [SerializeField]
        UIWrapContentHelper m_WrapContentHelp;

        [SerializeField]
        UI_Cell_ClothOverdueGroup clothOverdueGroup;

        //分类
        [SerializeField]
        GameObject m_AllCloth;

        [SerializeField]
        GameObject m_Hair;

        [SerializeField]
        GameObject m_UpCloth;

        [SerializeField]
        GameObject m_DownCloth;

        [SerializeField]
        GameObject m_Connect;

        [SerializeField]
        GameObject m_Mount;

        [SerializeField]
        GameObject m_Shoes;

        [SerializeField]
        GameObject m_Jewelry;

        //改造部分

        [SerializeField]
        GameObject m_BtnCancel;

        [SerializeField]
        GameObject m_BtnSave;
        #endregion

        #region
        UIPlayer selfCharacter;

        List<UI_Cell_TransformationRow> m_ListBagRow = new List<UI_Cell_TransformationRow>() ;
        List<ClientData.ClientItemData> m_ListCurItem = new List<ClientData.ClientItemData>();

        ImageAssetItem m_image1Elem;
        ImageAssetItem m_image2Elem;

        /// <summary>
        /// Created in InitWndOnAwake and holds the try-on state. InitData resets it on each
        /// OnShowWndAsync, after a successful save reply, and after ClickOnSaveImage.
        /// </summary>
        public BagFittingClothesLogic m_FittingClothes;

        UI_Cell_Transformation_Item m_SelectedItem;
        /// <summary>
        /// Static, so every instance shares it. long.MaxValue means no item is selected, and
        /// OnShowWnd resets it to that.
        /// </summary>
        public static long SelectedSingleID = long.MaxValue;


        /// <summary>
        /// Number of items in the current filtered list. It is passed to the wrap helper as the
        /// item range.
        /// </summary>
        int m_CurDataCount;//当前要显示总数量
        #region 变身套装相关

        List<NGUIAssetItem> m_asset = new List<NGUIAssetItem>();

        /// <summary>
        /// Stays byte.MaxValue until OnShowWnd reads an id from ExData. It is also the index into
        /// groupsDataList, so it must be a valid position there.
        /// </summary>
        byte curSelectGroupID = byte.MaxValue;

        /// <summary>
        /// Copied from the group dictionary's values when the component is created. OnShowWnd
        /// indexes it by group id, so a group's position in this list must equal its id.
        /// </summary>
        List<ClientData.ClientClothGroupData> groupsDataList=new List<ClientData.ClientClothGroupData>( UnityGMClient.Network.Utility.CSingleton<ClientData.ClientClothGroups>.Singleton.ClothGroups.Values);

        #endregion
        /// <summary>
        /// Sub-filter that ShowCurrentTypeItem sets only for the Jewelry and Vehicle categories.
        /// </summary>
        ClientData.ItemBagFilter_Jewelry m_CurType;
        /// <summary>
        /// Starts at All. OnHideWnd does not reset it, so the last category chosen carries over to
        /// the next show.
        /// </summary>
        ClientData.ItemMagicBagFilter_Main m_CurMainType = ClientData.ItemMagicBagFilter_Main.All;
        #endregion

        #region 初始化
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_transformation_change_cloth;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_FittingClothes = new BagFittingClothesLogic();

            UIEventListener.Get(m_BtnGoBack).onClick = ClickGoBack;
            UIEventListener.Get(m_BtnSave).onClick = ClickSave;
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            
            UIEventListener.Get(m_AllCloth).onClick = ClickAllCloth;
            UIEventListener.Get(m_Hair).onClick = ClickHair;
            UIEventListener.Get(m_UpCloth).onClick = ClickUpCloth;
            UIEventListener.Get(m_DownCloth).onClick = ClickDownCloth;
            UIEventListener.Get(m_Connect).onClick = ClickConnect;
            UIEventListener.Get(m_Shoes).onClick = ClickShoes;
            UIEventListener.Get(m_Jewelry).onClick = ClickJewelry;
            UIEventListener.Get(m_Mount).onClick = ClickMount;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<UI_Cell_Transformation_Item>.AddListener("MagicBagWndOnClickItem", OnClickItem);
            Messenger<bool, List<uint>>.AddListener("SelectClothGroupRes", OnSelectClothGroupRes);
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Messenger<bool>.AddListener("ChangeClothRes", UpdataClothToBack);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<UI_Cell_Transformation_Item>.RemoveListener("MagicBagWndOnClickItem", OnClickItem);
            Messenger<bool, List<uint>>.RemoveListener("SelectClothGroupRes", OnSelectClothGroupRes);
            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Messenger<bool>.RemoveListener("ChangeClothRes", UpdataClothToBack);
        }
        #endregion


        #region 右侧部分

        #region 服装分类
        private void ClickAllCloth(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.All;
            ShowCurrentTypeItem(true);

        }
        private void ClickHair(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Hair;
            ShowCurrentTypeItem(true);

        }

        private void ClickUpCloth(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Coat;
            ShowCurrentTypeItem(true);

        }
        private void ClickDownCloth(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Pants;
            ShowCurrentTypeItem(true);

        }
        private void ClickConnect(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.AllBody;
            ShowCurrentTypeItem(true);

        }

        private void ClickShoes(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Shoes;
            ShowCurrentTypeItem(true);

        }
        private void ClickJewelry(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Jewelry;
            ShowCurrentTypeItem(true);

        }
        private void ClickMount(GameObject go)
        {
            m_CurMainType = ClientData.ItemMagicBagFilter_Main.Vehicle;
            ShowCurrentTypeItem(true);

        }
        /// <summary>
        /// 显示当前类型对应类中的所有Item信息
        /// </summary>
        /// <param name="isResetPanel">是否重置Panel的位置坐标信息</param>
        public void ShowCurrentTypeItem(bool isResetPanel)
        {
            
            if (m_ListCurItem == null)
            {
                m_ListCurItem = new List<ClientData.ClientItemData>();
            }
            // Each matching branch below replaces the list with the one returned by the ClientItem
            // singleton. The cleared list stays only when no branch matches.
            m_ListCurItem.Clear();
            m_CurDataCount = 0;

            if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.All)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfAll(m_CurMainType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.Hair)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfHair(m_CurMainType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.Coat)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfCoat(m_CurMainType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.Pants)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfPants(m_CurMainType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.AllBody)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfAllBody(m_CurMainType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.Shoes)
            {
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfShoes(m_CurMainType);
            }
            else if(m_CurMainType==ClientData.ItemMagicBagFilter_Main.Jewelry)
            {
                // Jewelry and Vehicle filter by ItemBagFilter_Jewelry instead of the main category
                // value.
                m_CurType = ClientData.ItemBagFilter_Jewelry.All;
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfJewelry(m_CurType);
            }
            else if (m_CurMainType == ClientData.ItemMagicBagFilter_Main.Vehicle)
            {
                m_CurType = ClientData.ItemBagFilter_Jewelry.Vehicle;
                m_ListCurItem = CSingleton<ClientData.ClientItem>.Singleton.GetFilteredMagicBagOfVehicle(m_CurType);
            }
          
            // Sorts in place by grid before the count is taken, so cell positions follow grid
            // order.
            CSingleton<ClientData.ClientItem>.Singleton.SortItemByGrid(m_ListCurItem);

            m_CurDataCount = m_ListCurItem.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            // The scroll bar shows only when the items need more than two full rows; with
            // maxColumns 4, that means 9 or more items.
            m_WrapContentHelp.SetScrollBarIsShow(m_ListCurItem.Count > m_WrapContentHelp.maxColumns * 2);
            // This reset always runs. With true the panel is reset a second time; with false
            // UpdateAllItem runs after this reset.
            m_WrapContentHelp.ResetPanelAndClildPos();

            if (isResetPanel)
            {
                m_WrapContentHelp.ResetPanelAndClildPos();
            }
            else
            {
                m_WrapContentHelp.UpdateAllItem();
            }
        }
        #endregion

        #region 右下扮装改造界面
        private void ClickSave(GameObject go)
        {
           
            // SaveCloth runs only when the player confirms.
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("是否保存当前魔法变身搭配")), SaveCloth);
        }
        void SaveCloth()
        {
            // Sends the converted fitting info for the current group. The outcome arrives later
            // through the "UpdateCurrentClothGroupRes" message.
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(m_FittingClothes.GetConvertClothGroupInfo(),curSelectGroupID);
        }

        #endregion

        #region 返回方法



        private void ClickGoBack(GameObject go)
        {
            // Asks about saving only when the try-on differs from what is equipped; otherwise the
            // window closes at once.
            if (m_FittingClothes.IsChangeByEquiped())
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("ItemBag_AskSaveImage"), OnMsgBoxAskSaveImage_OK, OnMsgBoxAskSaveImage_Cancel);

            }
            else
            {
                GoBack();
            }
        }
        private void OnMsgBoxAskSaveImage_Cancel()
        {
           
            // Leaves without saving; the leftover try-on state is reset by InitData on the next
            // show.
            GoBack();
        }


     

        #region 服装套装相关
        /// <summary>
        /// 选择套装的回调
        /// </summary>
        private void OnSelectClothGroupRes(bool isSucceed, List<uint> errorIDs)
        {
            // On success, any expired ids open the overdue panel, whose callback saves the group
            // again. The old preview is destroyed before reloading. On failure the model is
            // reloaded without destroying the current preview.
            if(isSucceed)
            {
                if (errorIDs != null && errorIDs.Count > 0)
                {
                    clothOverdueGroup.OnShow(errorIDs, OverdueMessageBoxOnClickedHandle);
                }
                // Detaches the texture control before the character it points to is destroyed.
                characterCtrl.TargetPlayer = null;
                if (selfCharacter != null)
                {
                    GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
                    selfCharacter = null;
                }

                UICoroutine.uiCoroutine.StartCoroutine(loadModel());
            }
            else
            {
                UICoroutine.uiCoroutine.StartCoroutine(loadModel());
            }
        }
     
        private void ReFreshCloth()
        {

            for (int i = 0, count = m_ListBagRow.Count; i < count; i++)
            {
                m_ListBagRow[i].RefreshClothEquipedType(this);
            }
        }
        private void OverdueMessageBoxOnClickedHandle()
        {
            // Same update call as SaveCloth, started from the overdue panel's callback.
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(m_FittingClothes.GetConvertClothGroupInfo(), curSelectGroupID);
        }
        #endregion
        private void GoBack()
        {

            UIManager.HideUIWnd(UIID);
        }

        private void OnMsgBoxAskSaveImage_OK()
        {

            ClickOnSaveImage(null);
        }
        /// <summary>
        /// 试穿衣服，点击了Save按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickOnSaveImage(GameObject go)
        {
            // Expired try-on items block the save. The tip is shown and the try-on state is kept.
            if (m_FittingClothes.IsHaveOverdue())
            {

                UIMessageMgr.ShowMessageTipsById(Localization.Get("您试穿了过期物品，保存失败！"));
            }
            else
            {
                if (m_FittingClothes.IsChangeByEquiped())
                {
                   // GoBack is passed as the callback of this update.
                   CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(m_FittingClothes.GetConvertClothGroupInfo(), curSelectGroupID,GoBack);
                }
                // The try-on list is cleared whether or not an update was sent.
                m_FittingClothes.InitData(); //清空试穿列表
            }
        }
        #endregion

        #endregion



        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
           
            if(wndData!=null&&wndData.ExData!=null)
            {
                // ExData must box a byte. A boxed int, for example, makes this unboxing throw
                // InvalidCastException.
                curSelectGroupID = (byte)wndData.ExData;

            }
                   SelectedSingleID = long.MaxValue;
            // Only sends the request; the preview model loads when OnSelectClothGroupRes runs.
            CSingleton<ClientClothGroups>.Singleton.SelectClothGroup(curSelectGroupID);
            // Uses the group's name, or a default numbered from 1: group id 0 shows as "1".
            string str = !string.IsNullOrEmpty(groupsDataList[curSelectGroupID].groupName) ? groupsDataList[curSelectGroupID].groupName : 
                string.Format(Localization.Get("ClothGroup_DefaultName"), (groupsDataList[curSelectGroupID].groupID+1).ToString());
            m_labelName.text =str;
            // Both textures load asynchronously, and each callback assigns its texture when it
            // arrives.
            m_image1Elem = new ImageAssetItem("UI_BG/", "Bg_Transformation2");
            m_image1Elem.Load(() => {
                m_TxBG.mainTexture = m_image1Elem.TexObject;
            });
            m_image2Elem = new ImageAssetItem("UI_BG/", "Bg_wight_cell");
            m_image2Elem.Load(() => {
                m_RightBG.mainTexture = m_image2Elem.TexObject;
            });
            

            // OnHideWnd broadcasts the matching "ExitChangeClothGroups".
            Messenger.Broadcast("EnterChangeClothGroups");
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
        }
        /// <summary>
        /// Runs from loadModel every time a group selection reply arrives.
        /// </summary>
        private void OnShowWndAsync()
        {

            m_FittingClothes.InitData();
                   

            // The row prefab is prepared only once. The asset is added to m_asset so that
            // OnHideWnd can destroy it.
            if (!m_WrapContentHelp.WasInitPrefab) {
                var asset = new NGUIAssetItem(UIFlag.ui_bag, "UI_Cell_Transformation_ItemRow");
                m_asset.Add(asset);
                asset.Load(() => {
                               GameObject item = asset.Prefab as GameObject;
                               var rowItems = m_WrapContentHelp.PrepareCell(item);
                               for (int i = 0, count = rowItems.Count; i < count; i++) {
                                   var ui = rowItems[i].GetComponent<UI_Cell_TransformationRow>();
                                   // Only rows that carry the component are kept. OnInitializeItem
                                   // looks rows up by wrapIndex, so this order must match the
                                   // helper's cells.
                                   if (ui) m_ListBagRow.Add(ui);
                               }
                           });
            }

            ShowCurrentTypeItem(true);
        }
        /// <summary>
        /// isLoad is set by the ShowUIPlayer callback, and the coroutine yields once per frame
        /// until it is true. The row setup and the refresh run right after the request, without
        /// waiting for the model.
        /// </summary>
        private IEnumerator loadModel()
        {
            bool isLoad = false;
          
            GUIModule.ShowUIPlayer(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientData.ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (result) =>
            {
                isLoad = true;
                selfCharacter = result;

                // The role camera is created before the character is handed to the texture
                // control.
                selfCharacter.CreateRoleCamera();

                characterCtrl.TargetPlayer = selfCharacter;
            }, CSingleton<ClientData.ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
           
            OnShowWndAsync();

            ReFreshCloth();
            while (!isLoad)
            {
                yield return null;
            }
        }
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex picks the row; minIndex and maxIndex bound the slice of m_ListCurItem that
            // the row shows.
            m_ListBagRow[wrapIndex].InitData(minIndex, maxIndex, m_ListCurItem, this);
        }

        /// <summary>
        /// 获取该Item是否试穿
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool IsTryOnByItem(ClientData.ClientItemData item)
        {
            // When the fitting logic exists, its try-on state decides. Otherwise the item's
            // equipped flag decides.
            if (m_FittingClothes != null)
            {
                return m_FittingClothes.IsMagicTryOn(item);
            }
            return item.IsEquiped;
        }
        private void OnClickItem(UI_Cell_Transformation_Item cellItem)
        {
            ClientData.ClientItemData item = cellItem.ItemData;
            // Clicking the selected item again keeps the selection; the selected style is
            // reapplied either way.
            if (item.SingleID != SelectedSingleID)
            {
                if (m_SelectedItem != null)
                {
                    m_SelectedItem.RefreshCellItemStyle(false);

                }
                SelectedSingleID = item.SingleID;
                m_SelectedItem = cellItem;
            }
            if (m_SelectedItem != null)
            {
                m_SelectedItem.RefreshCellItemStyle(true);
            }

            // Only equip items toggle try-on. A None result changes neither the preview nor the
            // rows. selfCharacter must already be set by loadModel.
            if (item.IsEquip())
            {
                TryClothType type = m_FittingClothes.TryOnCloth(item);
                if (type == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(item);
                }
                else if (type == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(item);
                }

                if (type != TryClothType.None)
                {
                    ReFreshCloth();
                }

            }

        }


        /// <summary>
        /// 保存形象到服务器 返回
        /// </summary>
        /// <param name="result"></param>
        private void OnUpdateClothGroupResHandle(bool result)
        {
            // A failed save shows nothing and keeps the try-on state.
            if (result)
            {

                UIMessageMgr.ShowMessageTipsById(Localization.Get("形象保存成功！"));
                m_FittingClothes.InitData();
            }

        }
        void UpdataClothToBack(bool goback)
        {
            // A true "ChangeClothRes" closes the window.
            if(goback)
            {
                GoBack();
            }
        

        }
        #region OnHideWnd
        /// <summary>
        /// 隐藏功能界面调用
        /// </summary>
        public override void OnHideWnd()
        {	
            base.OnHideWnd();
            m_SelectedItem = null;
            m_ListCurItem.Clear();
            m_CurDataCount = 0;
            // Rows are kept for reuse; only their items are hidden.
            for (int i = 0, count = m_ListBagRow.Count; i < count; i++)
            {
                m_ListBagRow[i].HideAllItem();
            }

            // Destroys the preview character and its camera, then hides the character through the
            // texture control.
            if (selfCharacter != null)
            {
                GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
                selfCharacter.DestroyRoleCamera();
                GameHelper.HideSelfCharacter(characterCtrl);
            }
            characterCtrl.TargetPlayer = null;
            if (m_image1Elem != null)
            {

                m_image1Elem.Destroy();
                m_image1Elem = null;
                m_TxBG.mainTexture = null;

            }

            if (m_image2Elem != null)
            {
                m_image2Elem.Destroy();
                m_image2Elem = null;
                m_RightBG.mainTexture = null;
            }

            // m_asset is cleared after its assets are destroyed, so the same list is reused on a
            // later show.
            if (m_asset != null) {
                for (int i = 0; i < m_asset.Count; i++) {
                    m_asset[i].Destroy();
                }
                m_asset.Clear();
            }

            // Pairs with the "EnterChangeClothGroups" broadcast in OnShowWnd.
            Messenger.Broadcast("ExitChangeClothGroups");
            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
        }
        #endregion
    }
}
