/*
 * Shows a detail popup for a fishing item. The static Create methods pass a ClientItemData to
 * UIManager, and OnShowWnd starts ShowWndAsync, which fills in the name, description and icon,
 * plays the open tween, captures the screen as the background and then loads a fish model into
 * m_FishCtr. Closing plays the tween backwards and hides the window only when that tween finishes.
 * OnHideWnd releases what the show created (the icon asset, the captured texture and the fish
 * model) and broadcasts "ItemInfoWndClose". ReadyShow is false while the background snapshot is
 * being taken.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using NewPlayer;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityGMClient.Network.NetLink;
    using UnityGMClient.Network.Utility;

    public sealed class UI_FishInfoWnd : UIWndBase
    {
        [SerializeField]
        private UITexture m_TxBG;
        [SerializeField]
        private TweenScale m_TsRoot;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private GameObject m_ObjGetPath;
        [SerializeField]
        private UISprite m_SpriteBG;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private GameObject m_CommonItemNode;
        [SerializeField]
        private UITexture m_TxIcon;
        private int m_BgHeight_Bag = 565;
        private int m_BgHeight_Mall = 410;
        private GameObject m_PrefabBtn;
        [SerializeField]
        private UIFishingTextureCtrl m_FishCtr;
        /// <summary>
        /// Icon asset owned by this window; ClearTxIcon destroys it and clears m_TxIcon.
        /// </summary>
        private ImageAssetItem m_IconElem;
        private ClientItemData oneItem;
        /// <summary>
        /// Fish model returned by ShowUIFishing; it is set only after its load callback runs and is
        /// cleared again when OnHideWnd destroys it.
        /// </summary>
        private UIFishing m_SelfCharacter;

        private void ClearTxIcon()
        {
            if (this.m_IconElem != null)
            {
                this.m_IconElem.Destroy();
                this.m_IconElem = null;
                this.m_TxIcon.mainTexture = null;
            }
        }

        private void ClickBtnClose(GameObject go)
        {
            // Reverses the open tween and routes its finish to OnFinishCloseAnim, so the window
            // hides after the closing animation rather than at once.
            this.m_TsRoot.PlayReverse();
            this.m_TsRoot.eventReceiver = base.gameObject;
            this.m_TsRoot.callWhenFinished = "OnFinishCloseAnim";
        }

        public static void Create(uint id, uint count, int time, string specialDropTip = null)
        {
            ClientItemData item = ClientItemData.CreateItem(id, count, time);
            // Builds the item from id, count and time, then shows it through the overload below.
            Create(item, specialDropTip);
        }

        public static void Create(ClientItemData itemData, string specialDropTip = null)
        {
            // Writes the tip onto the passed item itself; a null argument clears any tip set
            // earlier on that same object.
            itemData.SpecialDropItemTip = specialDropTip;
            // The item is sent as the window's extra data, and ShowWndAsync reads it back from
            // wndData.ExData.
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fish_info, UIFlag.none, false, itemData, UIFlag.none);
        }

        private static string GetDescription(ClientItemData item)
        {
            // Starts from the item's config description and may add one extra line. A newline is
            // added only when text comes before it, so an empty description yields just the extra
            // line.
            string str = item.ConfigData.f_Description;
            if (item.Isbaby)
            {
                // Baby items get an owner line only when ClientBaby reports a non-empty owner
                // name.
                string itemOwnerName = CSingleton<ClientBaby>.Singleton.GetItemOwnerName(item);
                if (!string.IsNullOrEmpty(itemOwnerName))
                {
                    string str3 = string.Format(Localization.Get("[ff0000]归属玩家：{0}"), itemOwnerName);
                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str + "\n";
                    }
                    str = str + str3;
                }
            }
            else if ((item.ConfigData.f_ItemID == 0x7a) && GameDefine.IsOpenLua)
            {
                // For one specific item, and only when Lua is enabled, the extra text comes from
                // GetItemExtraDescription in the Lua table ClientActivity. A missing table or
                // function, or an empty result, leaves the description unchanged.
                XLua.LuaTable luaTable = XLuaManager.Singleton.GetLuaTable("ClientActivity");
                if (luaTable != null)
                {
                    Func<uint, string> func = luaTable.Get<Func<uint, string>>("GetItemExtraDescription");
                    if (func != null)
                    {
                        string str4 = func(item.ConfigData.f_ItemID);
                        if (!string.IsNullOrEmpty(str4))
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                str = str + "\n";
                            }
                            str = str + str4;
                        }
                    }
                }
            }
            // The result is always prefixed with an NGUI colour tag, so the whole text is drawn in
            // that colour unless inner tags override it.
            string[] textArray1 = new string[] { "[7e7e7e]", str };
            return string.Concat(textArray1);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_BtnClose).onClick = new UIEventListener.VoidDelegate(this.ClickBtnClose);
        }

        private void OnDestroy()
        {
            this.ClearTxIcon();
        }

        private void OnFinishCloseAnim()
        {
            UIManager.HideUIWnd(this.UIID, false);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Common.Messenger.Messenger.Broadcast("ItemInfoWndClose");
            this.ClearTxIcon();
            // The background texture is the one CaptureCamera produced in ShowWndAsync, so it is
            // destroyed here, not just unassigned.
            UnityEngine.Object.Destroy(this.m_TxBG.mainTexture);
            this.m_TxBG.mainTexture = null;
            if (this.m_SelfCharacter != null)
            {
                // Destroys the fish model and detaches it from m_FishCtr, so the controller does
                // not keep a reference to a destroyed object.
                this.m_SelfCharacter.Destroy();
                this.m_FishCtr.TargetFishing = null;
                this.m_SelfCharacter = null;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            this.SetActiveByRoot(true);
            // The rest of the show runs as a coroutine because the screen capture must wait for
            // the end of the frame and the fish model loads asynchronously.
            base.StartCoroutine(this.ShowWndAsync(wndData));
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fish_info;
        }

        private IEnumerator ShowWndAsync(UIWndData wndData)
        {
            // Marks the window as not ready until the background snapshot exists.
            base.ReadyShow = false;
            ClientItemData exData = (ClientItemData) wndData.ExData;
            this.oneItem = exData;
            this.m_LabelName.text = this.oneItem.ConfigData.f_Name;
            this.m_LabelContent.text = GetDescription(this.oneItem);
            // Drops the icon from a previous show before creating a new asset.
            this.ClearTxIcon();
            this.m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(this.oneItem.ConfigData), true, false);
            this.m_IconElem.Load(delegate {
                this.m_TxIcon.mainTexture = this.m_IconElem.TexObject;
            });
            this.m_ObjGetPath.SetActive(true);
            // Uses the bag height and moves the sprite up by half of it; with 565 the integer
            // division gives 282.
            this.m_SpriteBG.height = this.m_BgHeight_Bag;
            this.m_SpriteBG.transform.localPosition = new Vector3(this.m_SpriteBG.transform.localPosition.x, this.m_SpriteBG.height / 2, this.m_SpriteBG.transform.localPosition.z);
            this.m_TsRoot.PlayForward();
            // Clears the finish callback, so completing the open tween does not run an
            // OnFinishCloseAnim left over from an earlier close.
            this.m_TsRoot.callWhenFinished = "";
            // The capture runs after WaitForEndOfFrame, when the frame has finished rendering, and
            // sits between RenderStart and RenderEnd; it produces the full-screen texture used as
            // the background.
            RapidBlurEffect.RenderStart();
            yield return new WaitForEndOfFrame();
            this.m_TxBG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(base.gameObject.layer), new Rect(0f, 0f, Screen.width, Screen.height));
            RapidBlurEffect.RenderEnd();
            base.ReadyShow = true;
            bool isLoad = false;
            string prefabName = "";
            // With no handbook entry, the prefab name stays empty and is still passed to
            // ShowUIFishing.
            Item_t_fishing_handbook handbookByItemID = Config_t_fishing_handbook.Singleton.GetConfig(exData.ItemID);
            if (handbookByItemID != null)
            {
                prefabName = handbookByItemID.f_Fish_Res;
            }
            // The callback stores the model, gives it its own camera and hands it to m_FishCtr;
            // isLoad lets the coroutine wait for this.
            Common.AppInterface.GUIModule.ShowUIFishing(prefabName, exData.ItemID, result => {
                isLoad = true;
                this.m_SelfCharacter = result;
                this.m_SelfCharacter.CreateRoleCamera();
                this.m_FishCtr.TargetFishing = this.m_SelfCharacter;
            });
            // Checks once per frame; if the callback never runs, the coroutine never reaches the
            // final positioning.
            while (!isLoad)
            {
                yield return null;
            }
            // The tween root is moved to x = 240 only once the model has loaded.
            Vector3 vector1 = new Vector3(240f, 0f, 0f);
            this.m_TsRoot.cachedTransform.localPosition = vector1;
        }
    }
}
