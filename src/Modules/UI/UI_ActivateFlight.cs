/*
 * Popup that shows which item and how many of it a flight activation costs, compares that with
 * what the player owns, and either sends an activation request or opens a quick-buy window.
 * CreateUI passes the activation id as window data, and OnShowWnd uses it to read config, load the
 * icon, fill the labels and set isEnought. The click handler branches on that flag. A messenger
 * event reports success and swaps in the success panel, whose close buttons hide the window. The
 * icon asset is created while the window is shown and released when it hides.
 */
using UnityEngine;
using Config;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_ActivateFlight : UI_PopupWnd
    {
        /// <summary>
        /// Inspector-wired widgets; each is dereferenced without null checks, so all must be
        /// assigned in the prefab.
        /// </summary>
        [SerializeField]
        private UITexture txItemIcon = null;
        [SerializeField]
        private UILabel lblName = null;
        [SerializeField]
        private UILabel lblNeedCount = null;
        [SerializeField]
        private UILabel lblBuyorActivate = null;
        [SerializeField]
        private UISprite btnActivate = null;
        [SerializeField]
        private GameObject activatePanel = null;
        [SerializeField]
        private GameObject activatedSuc = null;
        [SerializeField]
        private UILabel lblActivatedTips = null;
        [SerializeField]
        private GameObject btnCloseActivatedPanel1 = null;
        [SerializeField]
        private GameObject btnCloseActivatedPanel2 = null;

        /// <summary>
        /// Owned by this window: created in OnShowWnd when null and destroyed in OnHideWnd, so each
        /// showing loads the icon afresh.
        /// </summary>
        ImageAssetItem iconAsset = null;
        uint activateItemID = 0;
        /// <summary>
        /// True only when the owned count meets the required count; it decides whether the button
        /// activates or opens quick buy.
        /// </summary>
        bool isEnought = false;
        Item_t_activateflying activateConfig = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_activate_flight;
        }

        public static void CreateUI(uint activateID)
        {
            // The activation id travels as ExData and is read back in OnShowWnd with a cast to
            // uint.
            UIManager.ShowUISync(UIFlag.ui_room_common, UIFlag.ui_activate_flight, UIFlag.none, false, activateID, UIFlag.none);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // The success panel stays hidden until OnActivateItemSuc reveals it.
            activatedSuc.SetActive(false);
            UIEventListener.Get(btnCloseActivatedPanel1).onClick = OnClickCloseActivatedPanel;
            UIEventListener.Get(btnCloseActivatedPanel2).onClick = OnClickCloseActivatedPanel;
            UIEventListener.Get(btnActivate.cachedGameObject).onClick = OnClickBtnActivate;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Paired with RemoveMessage using the same event name and method so the listener is
            // actually removed.
            Messenger<uint>.AddListener("OnActivatedFlightItemSuc", OnActivateItemSuc);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("OnActivatedFlightItemSuc", OnActivateItemSuc);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Reset first so a missing config or item leaves the button in buy mode.
            isEnought = false;
            if (wndData.ExData != null)
            {
                activateItemID = (uint)wndData.ExData;
                activateConfig = Config_t_activateflying.Singleton.GetConfig(activateItemID);
                if (activateConfig != null)
                {
                    Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(activateConfig.f_Consume);
                    if (itemConfig != null)
                    {
                        if (iconAsset == null)
                        {
                            iconAsset = new ImageAssetItem("ItemIcon/", itemConfig.f_IconName, true, false);
                            // Loading is asynchronous; the texture is assigned only when the
                            // callback runs.
                            iconAsset.Load(delegate
                            {
                                txItemIcon.mainTexture = iconAsset.TexObject;
                            });
                        }
                        lblName.text = itemConfig.f_Name;
                        uint itemCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(activateConfig.f_Consume);
                        // Example: owning 3 with f_ConsumeNumber 5 fails here, giving a red "3/5"
                        // and the buy label; owning 5 or more gives green and the activate label.
                        if (itemCount >= activateConfig.f_ConsumeNumber)
                        {
                            // NGUI color markup: the owned count is colored, [-] ends that color,
                            // then the slash and required count follow in gray.
                            lblNeedCount.text = string.Format("[00ff00]{0}[-][323232]/{1}", itemCount.ToString(), activateConfig.f_ConsumeNumber.ToString());
                            lblBuyorActivate.text = Localization.Get("激活");
                            btnActivate.color = Color.white;
                            isEnought = true;
                        }
                        else
                        {
                            lblBuyorActivate.text = Localization.Get("购买");
                            lblNeedCount.text = string.Format("[ff0000]{0}[-][323232]/{1}", itemCount.ToString(), activateConfig.f_ConsumeNumber.ToString());
                            btnActivate.color = Color.white;
                        }
                        
                    }
                }
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (iconAsset != null)
            {
                // Nulling after Destroy lets the next OnShowWnd create and load a new asset.
                iconAsset.Destroy();
                iconAsset = null;
            }
        }

        void OnClickBtnActivate(GameObject go)
        {
            if(isEnought)
            {
                // Only sends the request; the panel switch waits for the success event.
                CSingleton<ClientPlayer>.Singleton.SendMsgActivateFlightItem(activateItemID);
            }
            else
            {
                UI_QuickBuyWnd.QuickBuyExData exData = new UI_QuickBuyWnd.QuickBuyExData();
                exData.buyID = 200;
                exData.buyCount = 1;
                // Quick buy opens with a fixed buy id and a count of 1, and this window's flag as
                // the last argument.
                UIManager.ShowUISync(UIFlag.ui_quick_buy, UIFlag.none, exData, UIFlag.ui_activate_flight);
            }
        }

        void OnActivateItemSuc(uint itemID)
        {
            activatePanel.SetActive(false);
            activatedSuc.SetActive(true);
            // The tip's name comes from looking up activateItemID in the item config, not from the
            // event's itemID.
            Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(activateItemID);
            if (itemConfig != null)
            {
                lblActivatedTips.text = string.Format(Localization.Get("您已获准{0}的飞行资格，尽情自由翱翔吧！"), itemConfig.f_Name);
            }
        }

        void OnClickCloseActivatedPanel(GameObject go)
        {
            // UIID was set by SetWndFlag, so this hides this popup.
            UIManager.HideUIWnd(UIID);
        }
    }
}
