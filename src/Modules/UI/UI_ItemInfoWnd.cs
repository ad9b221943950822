/*
 * Shows a pop-up with one item's details: name, description, count or duration, icon, gain path, a
 * blurred screen capture as its background and, for furniture, a 3D model. Create sends gift-type
 * items to a separate window; other items go to UIManager with the item as the window's ExData.
 * OnShowWnd turns off the cloth-optimize setting, and OnHideWnd restores it. Equipment is sent on
 * to UI_ItemInfoPreviewWnd when that window isn't already open; every other item is filled in by
 * the ShowWndAsync coroutine. After that, the preview buttons switch between the single piece and
 * its whole suit, run a footprint walk preview, or recolour a suit under a cool-down that the
 * "OnClothAwakenEnd" message clears.
 */
using ClientData;
using Cloth_NameSpace;
using Common;
using Common.DataBundle;
using Common.Define;
using Common.Utility;
using Common.Messenger;
using NewPlayer;
using Room;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using Common.UI;
using Common.UI.SkillCheck;
using System.Text;
using UnityGMClient.Network.Utility;
using XLua;
namespace Modules.UI
{
    /// <summary>
    /// Overrides the base window's hooks: InitWndOnAwake, OnShowWnd, OnHideWnd, RegisterMessage and
    /// RemoveMessage.
    /// </summary>
    public sealed class UI_ItemInfoWnd : UI_AutoSortDepthWnd
    {

        #region Inspector Variables
        /// <summary>
        /// Receives the screen capture taken in ShowWndAsync; OnHideWnd destroys that texture.
        /// </summary>
        [SerializeField] UITexture m_TxBG;
        /// <summary>
        /// Height given to m_SpriteBG each time the window is filled.
        /// </summary>
        private int m_BgHeight_Bag = 565;
        private int m_BgHeight_Mall = 410;
        /// <summary>
        /// Scale tween played forward on show and in reverse on close; for furniture its transform
        /// is also shifted sideways.
        /// </summary>
        [SerializeField] TweenScale m_TsRoot;
        [SerializeField] GameObject m_BtnClose;
        [SerializeField] GameObject m_ObjGetPath;
        /// <summary>
        /// Its own UILabel holds the caption ("quantity" or "owned permanent"), while m_LabelCount
        /// holds the number.
        /// </summary>
        [SerializeField] GameObject m_ObjCount;
        /// <summary>
        /// Hidden at the start of every show; ShowDuration switches it back on when the item has a
        /// best-before text.
        /// </summary>
        [SerializeField] GameObject m_ObjDuration;
        [SerializeField] UITextureEx m_SpriteBG;
        [SerializeField] UILabel m_LabelName;
        [SerializeField] UILabel m_LabelCount;
        [SerializeField] UILabel m_LabelDuration;
        [SerializeField] UILabel m_LabelContent;
        [SerializeField] UILabel m_LabelDrop;
        [SerializeField] UILabel m_LabelRingInfo;
        /// <summary>
        /// m_CommonItemNode and numNode are shown one at a time by ShowBingoNumber, depending on
        /// IsBingoNum.
        /// </summary>
        [SerializeField] GameObject m_CommonItemNode;
        [SerializeField] UITexture m_TxIcon;
        [SerializeField] UICharacterTextureCtrl m_CharacterCtr; //角色
        [SerializeField] UIModelTextureCtrl m_UIModelCtrl; //家装模型
        [SerializeField] UI_BabyTexture m_babyTexture;
        [SerializeField] GameObject numNode;
        [SerializeField] UILabel bingoNumLabel;
        [SerializeField] GameObject btnPreview;           //预览btn
        [SerializeField] UISprite bgPreview;           //预览btn背景
        [SerializeField] UILabel labelPreview;
        [SerializeField] GameObject btnTrackPreview;      //足迹预览btn
        [SerializeField] UISprite bgTrackPreview;     //足迹预览btn背景
        [SerializeField] UILabel labelTrackPreview;        //足迹预览文字
        /// <summary>
        /// Shown only when the item carries a non-empty SpecialDropItemTip.
        /// </summary>
        [SerializeField] UILabel TodayDropTip;

        #endregion

        #region Private Varibles

        GameObject m_PrefabBtn;

        /// <summary>
        /// Icon asset owned by this window; ClearTxIcon destroys it before a new icon loads, on
        /// hide and on destroy.
        /// </summary>
        ImageAssetItem m_IconElem;

        /// <summary>
        /// Character that the preview, footprint and recolour handlers dress. OnHideWnd destroys it
        /// through the player manager by its number.
        /// </summary>
        UIPlayer m_SelfCharacter;
        /// <summary>
        /// Furniture model handed back by ShowUIFurnitureModel; OnHideWnd destroys it.
        /// </summary>
        UIModel m_Model;


        /// <summary>
        /// When set, the preview button recolours the suit instead of switching between single and
        /// whole-suit preview.
        /// </summary>
        Item_t_awaken_suit awakenSuit = null;//用于换色的套装化
        /// <summary>
        /// Item being shown. ShowWndAsync sets it, and every click handler reads it.
        /// </summary>
        ClientItemData oneItem = null;
        bool isTotalPreview = false;  //足迹预览----是否为预览整套
        bool isCoolDown = false;      //套装染色  ----是否CD状态
        bool isTrackPreview = false;   //足迹预览----是否选中左脚
        /// <summary>
        /// Becomes true only when a whole-suit preview holds both a part with a standby action and
        /// a footprint part. It goes back to false on return to single preview and is passed to
        /// ShowTrackWalkPreview.
        /// </summary>
        bool isSuitWithTrack = false; //是否有套装带有足迹，在预览整套时引导是否需要练习

        /// <summary>
        /// Same flag that Create passes to UIManager.ShowUISync, which ties that call to this
        /// window.
        /// </summary>
        protected override UIFlag UIFlag
        {
            get
            {
                return Modules.UI.UIFlag.ui_item_info;
            }
        }
        #endregion

        #region CreateUiApi

        /// <summary>
        /// Builds a ClientItemData from id, count and time, then hands it to the other overload.
        /// </summary>
        public static void Create(uint id, uint count, int time, string specialDropTip = null)
        {
            var item = ClientData.ClientItemData.CreateItem(id, count, time);
            Create(item, specialDropTip);
        }

        public static void Create(ClientData.ClientItemData itemData, string specialDropTip=null)
        {
            // Items with Type1 == 1 and Type2 == 1 open the gift window instead, and the drop tip
            // is not passed on.
            if (itemData.ConfigData.f_Type1 == 1 && itemData.ConfigData.f_Type2 == 1)
            {
                UI_ItemInfo_Gift_Wnd.Create(itemData);
                return;
            }

            // The tip rides on the item because ExData carries only the item. Passing no tip
            // writes null, which clears a tip left from an earlier call.
            itemData.SpecialDropItemTip = specialDropTip;

            // Opens the window with the item as ExData; OnShowWnd and ShowWndAsync read it back
            // from there.
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_item_info, Modules.UI.UIFlag.none, itemData);
        }
        #endregion

        #region MessageCenter
        /// <summary>
        /// Subscribes ResetCoolDown so the recolour cool-down ends when the awakening finishes.
        /// RemoveMessage must remove the same handler, or a closed window would keep receiving it.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener("OnClothAwakenEnd", ResetCoolDown);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("OnClothAwakenEnd", ResetCoolDown);
        }
        #endregion

        #region Culture Methods

        /// <summary>
        /// 特殊道具在描述上补充一点信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static string GetDescription(ClientItemData item)
        {
            //默认使用道具本身的描述
            var result = item.ConfigData.f_Description;

            //宝宝道具前面添加宝宝归属信息
            if (item.Isbaby)
            {
                // The owner line is added only when an owner name exists. A newline goes in first
                // only when there is already text: for example, description "A" becomes "A", a
                // newline, then the owner line; an empty description becomes the owner line alone.
                var ownerName = CSingleton<ClientBaby>.Singleton.GetItemOwnerName(item);

                if (!string.IsNullOrEmpty(ownerName))
                {
                    var ownerText = string.Format(Localization.Get("[ff0000]归属玩家：{0}"), ownerName);

                    if (!string.IsNullOrEmpty(result))
                    {
                        result += "\n";
                    }
                    result += ownerText;
                }
            }
            //信物描述补充互赠信息
            else if (item.ConfigData.f_ItemID == 122u)
            {
                // For item 122 the extra text comes from the Lua function GetItemExtraDescription
                // in the ClientActivity table. If the table or function is missing, or the text is
                // empty, the description stays as configured.
                var activity = XLuaManager.Singleton.GetLuaTable("ClientActivity");

                if (activity != null)
                {
                    //调用lua函数
                    var func = activity.Get<Func<uint, string>>("GetItemExtraDescription");
                    if (func != null)
                    {
                        var giveText = func(item.ConfigData.f_ItemID);
                        if (!string.IsNullOrEmpty(giveText))
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += "\n";
                            }
                            result += giveText;
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region Monobehaviour Methods

        public override void InitWndOnAwake()
        {
            // Runs once when the window wakes, not on every show, so the handlers below are wired
            // a single time.
            base.InitWndOnAwake();

            m_SpriteBG.SetMainTexture("CommonTex", "panel_bg_new_big");
            UIEventListener.Get(m_BtnClose).onClick = ClickBtnClose;
            UIEventListener.Get(btnPreview).onClick = ClickBtnPreview;

            // The footprint button gets a click handler only while the footprint feature is on;
            // otherwise clicking it does nothing.
            if(GameDefine.IsTrackOpen)
                UIEventListener.Get(btnTrackPreview).onClick = ClickBtnTrackPreview;
        }


        /// <summary>
        /// Holds the cloth-optimize setting as it was at show time, so OnHideWnd can put it back.
        /// </summary>
        bool isOpenOptimize = true;

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SetActiveByRoot(true);
            // Saves the setting, then turns it off. true is saved and set to false, and OnHideWnd
            // writes true back; false is left as it is.
            isOpenOptimize = CSingleton<ClientData.ClientSetting>.Singleton.IsOpenClothOptimize;
            if (isOpenOptimize)
                CSingleton<ClientData.ClientSetting>.Singleton.IsOpenClothOptimize = !CSingleton<ClientData.ClientSetting>.Singleton.IsOpenClothOptimize;

            // Equipment opens UI_ItemInfoPreviewWnd with the player's model ID and a one-item
            // list, then returns before ShowWndAsync, so none of this window's labels are filled
            // on that path. While the preview window is already showing, equipment takes the
            // normal path below.
            if (!UIManager.IsUIShowing(UIFlag.ui_item_info_preview))
            {
                var itemData = (wndData.ExData as ClientData.ClientItemData);
                if (itemData != null)
                {
                    if(itemData.IsEquip())
                    {
                        var clothDataList = new List<ClientItemData>();
                        clothDataList.Add(itemData);

                        UI_ItemInfoPreviewWnd.Create(new UI_ItemInfoPreviewWnd.ClothsShowParam {
                            modelID = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.ModelID, 
                            curShowClothsData = clothDataList
                        });
                        return;
                    }
                }
            }

            // Hides the character and model controls before filling; the furniture branch turns
            // the model control back on.
            m_CharacterCtr.gameObject.SetActive(false);
            m_UIModelCtrl.gameObject.SetActive(false);

            // A coroutine is needed because the background capture waits for the end of the frame
            // and the furniture model loads through a callback.
            StartCoroutine(ShowWndAsync(wndData));
        }


        IEnumerator ShowWndAsync(UIWndData wndData)
        {
            // ReadyShow stays false until the background capture has been applied further down.
            this.ReadyShow = false;
            // Both preview buttons start hidden on every show.
            btnPreview.SetActive(false);
            btnTrackPreview.SetActive(false);
            ClientItemData item = wndData.ExData as ClientData.ClientItemData;

            oneItem = item;
            if (string.IsNullOrEmpty(item.SpecialDropItemTip))
            {
                TodayDropTip.gameObject.SetActive(false);
            }
            else
            {
                TodayDropTip.gameObject.SetActive(true);
                TodayDropTip.text = item.SpecialDropItemTip;
            }

            m_ObjDuration.SetActive(false);
            // ShowDuration has to run before the count decision below, which checks whether
            // m_ObjDuration is active.
            ShowDuration(oneItem);
            ShowBingoNumber(oneItem);

            //信物有特殊显示
            if (oneItem.IsOwn && oneItem.IsCloth3rdType_ByType(ItemCloth_3rdType.Ring) && CSingleton<ClientCouple>.Singleton.HasUsedRing(oneItem.SingleID))
            {
                //现任or前任信息
                m_ObjCount.SetActive(false);
                this.m_LabelRingInfo.cachedGameObject.SetActive(true);
                // Compares the couple ID on the used-ring record with the current CoupleId. A
                // match shows the "current" caption; anything else shows the "former" caption, in
                // grey.
                var ringInfo = CSingleton<ClientCouple>.Singleton.GetUsedRing(oneItem.SingleID);
                if (ringInfo.m_nCoupleID == CSingleton<ClientCouple>.Singleton.CoupleId)
                {
                    m_LabelRingInfo.text = string.Format(Localization.Get("[50504f]现任：[-][1f9ff2]{0}[-]"), ringInfo.m_strCoupleName);
                }
                else
                {
                    m_LabelRingInfo.text = string.Format(Localization.Get("[50504f]前任：[-][9f9f9f]{0}[-]"), ringInfo.m_strCoupleName);
                }
            }
            else
            {
                //信物不显示数量相关
                this.m_LabelRingInfo.cachedGameObject.SetActive(false);

                // A visible duration hides the count, even for equipment.
                if (m_ObjDuration.activeSelf)
                {
                    m_ObjCount.SetActive(false);
                }
                else if (item.IsEquip())
                {
                    m_ObjCount.SetActive(true);
                    List<ClientItemData> itemList = new List<ClientItemData>();
                    // Counts only the permanent copies of this item ID in the bag. For example,
                    // three copies with one of them permanent show "1".
                    CSingleton<ClientItem>.Singleton.GetSameItemIDInBag(item.ItemID, ref itemList);
                    int total = 0;
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        if (itemList[i].IsForever)
                        {
                            total++;
                        }
                    }
                    m_LabelCount.text = total.ToString();
                    m_ObjCount.GetComponent<UILabel>().text = Localization.Get("拥有数量(永久)：");
                }
                else if (item.IsShowCount)
                {
                    // Other items show their own Count, but only when IsShowCount allows it.
                    m_ObjCount.SetActive(true);
                    m_ObjCount.GetComponent<UILabel>().text = Localization.Get("数量：");
                    m_LabelCount.text = item.Count.ToString();
                }
                else
                {
                    m_ObjCount.SetActive(false);
                }
            }

            m_LabelName.text = oneItem.ConfigData.f_Name;
            m_LabelContent.text = GetDescription(oneItem);
            //获取途径置后
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(oneItem.ConfigData));
            // The texture is assigned in the load callback, so the icon appears only after loading
            // ends.
            m_IconElem.Load(() => m_TxIcon.mainTexture = m_IconElem.TexObject);

            m_ObjGetPath.SetActive(true);
            this.m_SpriteBG.height = m_BgHeight_Bag;

            m_TsRoot.PlayForward();
            // Clears the callback that a previous close left on the tween, so that finishing the
            // show animation does not call OnFinishCloseAnim and hide the window again.
            m_TsRoot.callWhenFinished = "";

            // Between RenderStart and RenderEnd, the coroutine waits for the end of the frame so
            // the full-screen capture reads a finished frame from the camera that draws this
            // window's layer.
            RapidBlurEffect.RenderStart();
            yield return new WaitForEndOfFrame();
            m_TxBG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0, 0, Screen.width, Screen.height));
            RapidBlurEffect.RenderEnd();
            this.ReadyShow = true;

            #region 替换模型显示

            // Only items with a furniture config get a model; everything else keeps the centred
            // layout set in the else branch.
            if (Config_t_home_furniture.Singleton.GetFurnitureInfo(item.ItemID) != null)
            {
                var info = Config_t_home_furniture.Singleton.GetFurnitureInfo(item.ItemID);
                // Types 0 and 1 count as special: they get fixed tilted rotations and the model
                // cannot be rotated by the player.
                bool isCarpet = info.f_FurnitureType == 0;                
                bool isDuanLian = info.f_FurnitureType == 1;                
                bool isSpecial = isCarpet || isDuanLian;

                string path = "";
                Quaternion rot = Quaternion.Euler(0, 180, 0);
                bool isCostumeFurture = false;

                if (string.IsNullOrEmpty(info.f_ModelResource))
                {
                    // With no model resource, the path is the first '|'-separated part of
                    // f_Resource. Rotation stays Euler(0,180,0) unless the type is special.
                    path = info.f_Resource.Split('|')[0];
                    if (isSpecial)
                    {
                        if (isCarpet)
                        {
                            rot = Quaternion.Euler(-70, -155, -101);
                        }
                        else if (isDuanLian)
                        {
                            rot = Quaternion.Euler(-5, -112, -102);
                        }
                    }
                }
                else
                {
                    // The path is f_ModelResource, then a type suffix, then the first resource
                    // part. For example, model "M" and resource "R|S" give "M1_3|R" for type 1,
                    // "M2|R" for type 0 and "MR" for any other type.
                    isCostumeFurture = true;
                    var resourcePath = info.f_Resource.Split('|');
                    var sb = new StringBuilder(info.f_ModelResource);
                    if (isDuanLian)
                    {
                        sb.Append("1_3|");
                        rot = Quaternion.Euler(-4.7f, -110, -103);
                    }
                    else if (isCarpet)
                    {
                        sb.Append("2|");
                        rot = Quaternion.Euler(-82, -154, -107);
                    }

                    sb.Append(resourcePath[0]);

                    path = sb.ToString();
                }

                m_UIModelCtrl.gameObject.SetActive(true);

                bool isLoad = false;
                // The callback sets isLoad. The loop below yields one frame at a time until then,
                // so the root moves only after the model exists.
                AppInterface.GUIModule.ShowUIFurnitureModel(path, isCostumeFurture, (FurnitureType)info.f_FurnitureType, rot, 
                    result =>
                    {
                        isLoad = true;
                        m_Model = result;
                        m_UIModelCtrl.TargetModel = result;
                        // Special types are locked against rotation so their fixed angles stay in
                        // place.
                        m_UIModelCtrl.SetCanRot(!isSpecial);
                    }
                );

                while (!isLoad)
                {
                    yield return null; //等待模型加载完成
                }

                // Moves the info panel 240 units to the right to leave room for the model.
                this.m_TsRoot.cachedTransform.localPosition = new Vector3(240, 0, 0);
            }
            else
            {
                this.m_TsRoot.cachedTransform.localPosition = Vector3.zero;
                m_CharacterCtr.gameObject.SetActive(false);
                m_babyTexture.Show = false;
            }
            #endregion


            // Set last, so for furniture the gain path appears only after the model has loaded.
            m_LabelDrop.text = ItemCommonDef.GetItemGainPathString(oneItem.ConfigData.f_GainPath);
        }


        /// <summary>
        /// Runs only for non-baby equipment. If the item is itself a footprint, the footprint
        /// button is shown and selected. Otherwise a footprint matching the item's suit and the
        /// character's sex is put on and selected, or the button is hidden. When the item has no
        /// equip config, nothing changes.
        /// </summary>
        void CheckFootPrint()
        {
            //足迹预览逻辑-检测当前item是否有足迹，执行初始动作
            if (!oneItem.Isbaby && oneItem.IsEquip())
            {

                //如果单件本身是足迹，无需换装替换足迹
                if (oneItem.ConfigData.IsTrack)
                {
                    showTrackPreviewWithState(true, true);
                    return;
                }

                Item_t_equip item = Config_t_equip.Singleton.GetConfig(oneItem.ItemID);

                if (item != null)
                {
                    //根据套装和性别，向上找【足迹】
                    Item_t_footprint footprintItem = Config_t_footprint.Singleton.SuitByGroup(item.f_SuitID, m_SelfCharacter.model.PlayerSex == Sex_Type.Boy);

                    if (footprintItem != null)
                    {
                        m_SelfCharacter.PutOnOneCostumes(ClientItemData.CreateItem(footprintItem.f_ItemID));
                        showTrackPreviewWithState(footprintItem != null, true);
                    }
                    else
                    {
                        showTrackPreviewWithState(false, false);
                    }
                }
            }
        }

        //显示持续时间
        void ShowDuration(ClientData.ClientItemData itemData)
        {
            // Returns early unless the item is expendable, not of the Hide second type, and has a
            // best-before text. The label shows that text exactly as configured.
            if (itemData == null || itemData.ConfigData == null)
                return;
            if (!itemData.IsExpandable())
                return;
            if (itemData.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.Hide))
                return;
            if (string.IsNullOrEmpty(itemData.ConfigData.f_BestBefore))
                return;
            this.m_LabelDuration.text = itemData.ConfigData.f_BestBefore;
            m_ObjDuration.SetActive(true);
        }
        void ShowBingoNumber(ClientData.ClientItemData itemData)
        {
            // Bingo-number items swap the ordinary item node for a number node that shows the item
            // name.
            m_CommonItemNode.SetActive(!itemData.IsBingoNum);
            numNode.SetActive(itemData.IsBingoNum);
            if (itemData.IsBingoNum)
            {
                bingoNumLabel.text = itemData.ConfigData.f_Name;
            }

        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Tells listeners the window closed, then releases everything this show created.
            Messenger.Broadcast("ItemInfoWndClose");
            ClearTxIcon();
            // Each show creates a new screen capture, so it is destroyed here instead of piling
            // up.
            GameObject.Destroy(m_TxBG.mainTexture);
            m_TxBG.mainTexture = null;
            if (this.m_SelfCharacter != null)
            {
                // The UI character is released through the player manager by its number, and the
                // control's reference to it is cleared.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_SelfCharacter.number);
                m_CharacterCtr.TargetPlayer = null;
                m_SelfCharacter = null;
            }

            if (m_Model != null)
            {
                m_Model.Destroy();
            }
            // Restores the cloth-optimize value saved in OnShowWnd.
            CSingleton<ClientData.ClientSetting>.Singleton.IsOpenClothOptimize = isOpenOptimize;
        }
        void OnDestroy()
        {
            // Releases the icon even if the window is destroyed without being hidden.
            ClearTxIcon();
        }

        /// <summary>
        /// The null check makes repeated calls harmless, since hide and destroy can both reach it.
        /// </summary>
        void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }
        #endregion

        #region UI Callback Api

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="go"></param>
        void ClickBtnClose(GameObject go)
        {
            // Plays the scale tween in reverse, and only when it ends is OnFinishCloseAnim called
            // on this object. The callback is looked up by its name string, so renaming that
            // method breaks closing.
            m_TsRoot.PlayReverse();
            m_TsRoot.eventReceiver = gameObject;
            m_TsRoot.callWhenFinished = "OnFinishCloseAnim";
        }

        void OnFinishCloseAnim()
        {
            UIManager.HideUIWnd(UIID);
        }


        /// <summary>
        /// Only an awakening finished by the local player's own role ends the cool-down and turns
        /// the button white again.
        /// </summary>
        void ResetCoolDown(uint askerID)
        {
            if (askerID == CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                isCoolDown = false;
                btnPreview.GetComponent<UISprite>().color = Color.white;
            }
        }

        void ClickBtnPreview(GameObject go)
        {
            // Recolouring runs only when the cool-down is off. The button turns black and stays
            // locked until ResetCoolDown receives the player's own role ID.
            if (awakenSuit != null)//可换色套装,不进行预览切换
            {
                if (!isCoolDown)
                {
                    btnPreview.GetComponent<UISprite>().color = Color.black;
                    ChangeClothColor();
                    isCoolDown = true;
                }
                return;
            }

            if (m_SelfCharacter != null)
            {
                //操作模型-点击后关闭足迹预览
                m_SelfCharacter.StopTrackWalkPreview();
            }

            // Each click flips between single-piece and whole-suit preview, and the label and
            // sprite show the mode the next click will switch to.
            isTotalPreview = !isTotalPreview;//点击后切换预览模式,由单件变为整套
            if (isTotalPreview)
            {
                labelPreview.text = Localization.Get("预览单件");
                labelPreview.effectColor = new Color32(0xe3, 0x88, 0x23, 0xFF);
                bgPreview.spriteName = "new/previewSingle";
                Item_t_equip item = Config_t_equip.Singleton.GetConfig(oneItem.ItemID);

                bool isTrackSuit = false;
                Item_t_footprint trackItem = null;

                //判定此类物品是否属于带足迹的套装
                if (GameDefine.IsTrackOpen && !oneItem.Isbaby)
                {
                    //物品本身套装属性带足迹
                    isTrackSuit = Config_t_footprint.Singleton.GetIsSuit(item.f_ItemID);

                    if (!isTrackSuit)
                    {
                        //根据套装和性别，向上找【足迹】
                        trackItem = Config_t_footprint.Singleton.SuitByGroup(item.f_SuitID, m_SelfCharacter.model.PlayerSex == Sex_Type.Boy);
                        isTrackSuit = trackItem != null;
                    }
                }

                // When the item has no suit and no footprint suit, the label and sprite still
                // switch but the worn costumes stay as they are.
                if (item != null && (item.IsSuit || isTrackSuit))//此物件是套装物件，需显示套装内所有物件
                {
                    List<Item_t_equip> suitItems = new List<Item_t_equip>();
                    //为装备
                    if (isTrackSuit && !oneItem.Isbaby)
                    {
                        //包含足迹
                        if(trackItem != null)
                        {
                            // A footprint found by group supplies the whole outfit: its male or
                            // female group ID, matched to the character's sex, selects the suit.
                            suitItems.AddRange(Config_t_equip.Singleton.GetSuit(m_SelfCharacter.model.PlayerSex == Sex_Type.Boy ? trackItem.f_Group_Male : trackItem.f_Group_Female));
                        }
                        else
                        {
                            // When the item's own suit carries a footprint, the suit is joined by
                            // the footprint part, whose config gets this item's suit ID written
                            // into f_SuitID.
                            suitItems.AddRange(Config_t_equip.Singleton.GetSuit(item.f_SuitID));
                            trackItem = Config_t_footprint.Singleton.SuitByGroup(item.f_SuitID, m_SelfCharacter.model.PlayerSex == Sex_Type.Boy);
                            Item_t_equip extraPart = Config_t_equip.Singleton.GetConfig(trackItem.f_ItemID);
                            extraPart.f_SuitID = item.f_SuitID;
                            suitItems.Add(extraPart);
                        }
                    }
                    else
                    {
                        suitItems.AddRange(Config_t_equip.Singleton.GetSuit(item.f_SuitID));
                    }


                    bool trackPreview = false;
                    if (suitItems.Count > 0)
                    {
                        //预览整套
                        if (oneItem.Isbaby)//宝宝
                        {
                            // Babies are dressed by item ID: every costume comes off, then the
                            // whole list goes on.
                            List<uint> itemList = new List<uint>();
                            for (int i = 0; i < suitItems.Count; i++)
                            {
                                itemList.Add(suitItems[i].f_ItemID);
                            }
                            m_babyTexture.BabyRenderer.ShowingBaby.PutOffAllCostumes();
                            m_babyTexture.BabyRenderer.ShowingBaby.ChangeAllCostume(itemList);
                        }
                        else//角色
                        {
                            List<ClientItemData> itemList = new List<ClientItemData>();
                            bool containsStandbyAction = false;//是否包含待机动作，包含后不播放足迹
                            bool containsTrackPart = false;
                            for (int i = 0; i < suitItems.Count; i++)
                            {
                                // Items that CreateItem cannot build are skipped. Each piece that
                                // is built is checked for a standby action and for being a
                                // footprint.
                                ClientItemData single = ClientItemData.CreateItem(suitItems[i].f_ItemID);
                                if (single != null)
                                {
                                    itemList.Add(single);
                                    if (Config_t_equip.Singleton.GetConfig(single.ItemID).f_StandbyAction != 0)//如果物件包含待机动作
                                    {
                                        containsStandbyAction = true;
                                    }

                                    if (Config_t_item.Singleton.GetConfig(single.ItemID).IsTrack)//如果物件为足迹
                                    {
                                        containsTrackPart = true;

                                        //开启足迹预览
                                        trackPreview = true;
                                        m_SelfCharacter.StopTrackWalkPreview();
                                    }
                                }
                            }

                            isSuitWithTrack = containsStandbyAction && containsTrackPart;

                            // Everything is taken off before the full list goes on, so no earlier
                            // piece stays visible.
                            m_SelfCharacter.PutOffAllCostumes();
                            m_SelfCharacter.PutOnAllCostumes(itemList);
                        }
                    }

                    // The footprint button appears, unselected, only when the suit has a footprint
                    // part.
                    showTrackPreviewWithState(trackPreview, false);

                    return;
                }


            }
            else
            {
                // Returning to single preview puts back the "preview whole suit" label and sprite.
                // Equipment is redressed with this item alone, and CheckFootPrint then decides the
                // footprint button again.
                labelPreview.text = Localization.Get("预览整套");
                labelPreview.effectColor = new Color32(0x49, 0x77, 0xd8, 0xFF);
                bgPreview.spriteName = "new/previewWhole";
                if (oneItem != null && oneItem.IsEquip())
                {
                    if (oneItem.Isbaby)//宝宝
                    {
                        m_babyTexture.BabyRenderer.ShowingBaby.PutOffAllCostumes();
                        m_babyTexture.BabyRenderer.PutOnOneCostumes(oneItem);
                    }
                    else//角色
                    {
                        m_SelfCharacter.PutOffAllCostumes();
                        m_SelfCharacter.PutOnOneCostumes(oneItem);
                    }
                    isSuitWithTrack = false;
                    CheckFootPrint();
                }
            }
        } 

        void ClickBtnTrackPreview(GameObject go)
        {
            // Switches the walk preview on or off. On passes isSuitWithTrack; off stops the walk.
            isTrackPreview = !isTrackPreview;

            if (isTrackPreview)
            {
                bgTrackPreview.spriteName = "new/previewSingle";
                labelTrackPreview.effectColor = new Color32(0xe3, 0x88, 0x23, 0xFF);
                m_SelfCharacter.ShowTrackWalkPreview(oneItem, isSuitWithTrack);
            }
            else
            {
                bgTrackPreview.spriteName = "new/previewWhole";
                labelTrackPreview.effectColor = new Color32(0x49, 0x77, 0xd8, 0xFF);
                m_SelfCharacter.StopTrackWalkPreview();
            }

            // The character control's collider is off during the walk preview, so it gets no
            // touches while the walk runs.
            m_CharacterCtr.GetComponent<BoxCollider>().enabled = !isTrackPreview;
        }

        /// <summary>
        /// 控制足迹按钮显示的状态
        /// </summary>
        /// <param name="active"></param>
        private void showTrackPreviewWithState(bool active, bool isChoose)
        {
            // Does nothing while the footprint feature is off. Otherwise it first clears
            // isTrackPreview, so a selected request always switches the preview on.
            if (!GameDefine.IsTrackOpen)
                return;

            isTrackPreview = false;
            btnTrackPreview.SetActive(active);

            // Placed 70 units below the preview button when that button is visible, and 20 units
            // below it when it is hidden.
            if (btnPreview.activeSelf == true)
            {
                btnTrackPreview.transform.localPosition = btnPreview.transform.localPosition + new Vector3(0, -70, 0);
            }
            else
            {
                btnTrackPreview.transform.localPosition = btnPreview.transform.localPosition + new Vector3(0, -20, 0);
            }

            if (active == true)
            {

                if (isChoose)
                {
                    // Because isTrackPreview was just cleared, this click switches it to true and
                    // starts the walk preview.
                    ClickBtnTrackPreview(btnTrackPreview);
                }
                else
                {
                    bgTrackPreview.spriteName = "new/previewWhole";
                    labelTrackPreview.effectColor = new Color32(0x49, 0x77, 0xd8, 0xFF);
                }

                // Only a shown button updates the collider. Hiding the button leaves the collider
                // as it was.
                m_CharacterCtr.GetComponent<BoxCollider>().enabled = !isTrackPreview;
            }
        }



        /// <summary>
        /// Logs and returns if either the item or its equip config is missing. Otherwise it finds
        /// the model child named by f_Model, adds ClothColor if needed, sets the model's RoleId to
        /// the player's role, and applies the next colour state.
        /// </summary>
        private void ChangeClothColor()
        {
            if (oneItem == null)
            {
                Debug.LogError("oneItem is null");
                return;
            }

            Item_t_equip equipItem = Config_t_equip.Singleton.GetConfig(oneItem.ItemID);
            if (equipItem == null)
            {
                Debug.LogError("equipItem cannot find id" + oneItem.ItemID);
                return;
            }

            var clothesTransform = m_SelfCharacter.model.gameObject.transform.Find(equipItem.f_Model);
            var clothColor = clothesTransform.GetComponent<ClothColor>();

            if (clothColor == null)
            {
                clothColor = clothesTransform.gameObject.AddComponent<ClothColor>();
            }

            m_SelfCharacter.model.RoleId = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID;
            clothColor.ShowClothEffect(clothesTransform, clothColor.GetNextColorSate(), equipItem.f_ItemID, m_SelfCharacter.model);
        }

        #endregion
    }
}
