/*
 * Drives one cell in the quick track list for a given role. InitUI lays out an item either as
 * owned (wear or unequip) or as a mall product with its price. The buy button then passes the
 * stored role id and item to UI_QuickTrackWnd.JudgeUseCard, or opens the quick buy window after a
 * delay. Cells share the TrackChooseHandle message with MotionQuickItemCtrl, so selecting any cell
 * restores the plain border of every other listening cell of both kinds. InitUI must precede
 * clicks, and Clear frees the loaded icon.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;
using Common.Messenger;

namespace Modules.UI
{
    public class TrackQuickItemCtrl : MonoBehaviour
    {
        /// <summary>
        /// Index 0 is the orange button used for unequip and for buying. Index 1 is used for an
        /// owned item that is not worn.
        /// </summary>
        string[] btnNameArray = new string[2] { "new/btn_orange", "new/btn_jump" };
        /// <summary>
        /// Index 0 marks the selected cell. Index 1 is the plain border that InitUI and
        /// onChooseChanged restore.
        /// </summary>
        string[] borderNameArray = new string[2] { "bg_item", "bg_item_blue" };
        /// <summary>
        /// Outline colours of buyLbl2: this one goes with the unequip label, unloadColor with the
        /// wear label.
        /// </summary>
        Color32 loadColor = new Color32(226, 156, 68, 255);
        Color32 unloadColor = new Color32(64, 169, 225, 255);
        [SerializeField]
        UISprite itemBgSpr;
        [SerializeField]
        UILabel nameLbl;
        [SerializeField]
        UITexture icomTex;
        [SerializeField]
        GameObject canMoveFlagGo;
        [SerializeField]
        GameObject buyBtnGo;
        [SerializeField]
        UILabel buyLbl;
        [SerializeField]
        UILabel buyLbl2;
        [SerializeField]
        UISprite moneyTypeSpr;
        [SerializeField]
        GameObject fromBtnGo;
        [SerializeField]
        GameObject tagFlight;

        ClientItemData currItemData;
        /// <summary>
        /// Passed unchanged to JudgeUseCard, so the use request targets the role given when the
        /// cell was filled.
        /// </summary>
        uint currRoleId;
        UI_QuickTrackWnd actionWnd;
        //是否动作拥有
        bool isHave = false;
        /// <summary>
        /// False when the item has no mall entry or is flagged not for sale. Such cells ignore buy
        /// clicks after hiding the panel and selecting.
        /// </summary>
        bool isOnSale = false;
        /// <summary>
        /// Re-armed at the end of InitUI and cleared by the first accepted buy click, so each
        /// InitUI allows one buy or use action.
        /// </summary>
        bool clickProtect = false;

        /// <summary>
        /// icon相关
        /// </summary>
        ImageAssetItem m_IconElem;

        /// <summary>
        /// A missing mall entry does not abort here: it is treated as not for sale, and the icon
        /// still loads and the cell is shown.
        /// </summary>
        public void InitUI(ClientItemData cfg, uint roleId, bool ishave, UI_QuickTrackWnd wnd)
        {
            // Equipment items and other items get different tip sprites on the info button.
            if (cfg.IsEquip())
            {
                fromBtnGo.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                fromBtnGo.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
            }
            currItemData = cfg;
            currRoleId = roleId;
            actionWnd = wnd;
            isHave = ishave;

            buyBtnGo.SetActive(true);
            fromBtnGo.SetActive(true);
            tagFlight.SetActive(false);
            canMoveFlagGo.SetActive(false);
            isOnSale = true;
            nameLbl.text = currItemData.ConfigData.f_Name;
            moneyTypeSpr.gameObject.SetActive(!ishave);
            buyLbl.gameObject.SetActive(!ishave);
            buyLbl2.gameObject.SetActive(ishave);
            itemBgSpr.spriteName = borderNameArray[1];
            buyBtnGo.GetComponent<UISprite>().color = Color.white;
            if (ishave)
            {
                buyBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[1];
                if (cfg.IsEquiped)
                {
                    //已经装备该物品
                    buyBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[0];
                    itemBgSpr.spriteName = borderNameArray[1];
                    buyLbl2.text = Localization.Get("卸下");
                    buyLbl2.effectColor = loadColor;
                }
                else
                {
                    buyLbl2.text = Localization.Get("穿戴");
                    buyLbl2.effectColor = unloadColor;
                }
            }
            else
            {
                ClientGoodsData good = CSingleton<ClientMall>.Singleton.GetGoodsByID(cfg.ItemID);
                // A missing entry and goods flagged not for sale share one layout: a black button,
                // the not-for-sale label, no currency sprite, and isOnSale cleared.
                if (good == null || good.IsNotForSale)
                {
                    buyBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[0];
                    buyBtnGo.GetComponent<UISprite>().color = Color.black;
                    buyLbl.gameObject.SetActive(false);
                    buyLbl2.gameObject.SetActive(true);
                    moneyTypeSpr.gameObject.SetActive(false);
                    buyLbl2.effectColor = Color.black;
                    buyLbl2.text = Localization.Get("非卖品");
                    isOnSale = false;
                }
                else
                {
                    buyLbl.text = good.FirstPrice.CurrentPrice.ToString();
                }
            }

            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(cfg.ConfigData), true, false);
            // The icon loads asynchronously, and the callback assigns the texture once loading
            // finishes. Clear destroys this asset.
            m_IconElem.Load(() => { icomTex.mainTexture = m_IconElem.TexObject; });

            gameObject.SetActive(true);
            clickProtect = true;
        }

        /// <summary>
        /// Handlers attach once per component. The islistened flag lets OnDestroy remove only a
        /// listener that Start actually added.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(buyBtnGo).onClick = ClickBuyBtn;
            UIEventListener.Get(fromBtnGo).onClick = ClickFromBtn;
            UIEventListener.Get(itemBgSpr.gameObject).onClick = onClickSelfAnything;

            Messenger.AddListener(ClientRoom.TrackChooseHandle, onChooseChanged);
            islistened = true;
        }

        /// <summary>
        /// Hiding the panel and selecting the cell happen on every click, even when the item is not
        /// on sale or the click is blocked.
        /// </summary>
        private void ClickBuyBtn(GameObject go)
        {
            if (null != actionWnd)
            {
                actionWnd.HidePanel();
            }
            onClickSelfAnything();
            if (!isOnSale)
                return;
            if (!clickProtect)
                return;
            clickProtect = false;
            if (isHave)
            {
                if (currItemData.IsEquiped)
                {
                    buyLbl2.text = Localization.Get("卸下");
                    buyLbl2.effectColor = loadColor;
                }
                UI_QuickTrackWnd.JudgeUseCard(currRoleId, currItemData);
            }
            else
            {
                // Invoke looks the method up by this name string, so renaming ShowMallUI would
                // stop the buy window from opening.
                Invoke("ShowMallUI", 0.4f);
            }
        }
        void ShowMallUI()
        {
            if (currItemData != null)
            {
                UI_QuickBuyWnd.QuickBuyExData tempData = new UI_QuickBuyWnd.QuickBuyExData();
                tempData.buyID = currItemData.ItemID;
                tempData.buyCount = 1;
                tempData.fromType = UI_QuickBuyWnd.QuickBuyExData.eFromType.Track;
                UIManager.ShowUISync(UIFlag.ui_quick_buy, tempData);
            }
        }
        private void ClickFromBtn(GameObject go)
        {
            onClickSelfAnything();
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_bag, true, currItemData);
        }
        /// <summary>
        /// Setting the flag lets this cell's own onChooseChanged skip the reset that the broadcast
        /// triggers in every other listener. The selected border is set after the broadcast.
        /// </summary>
        private void onClickSelfAnything(GameObject go = null)
        {
            chooseJudge = true;
            Messenger.Broadcast(ClientRoom.TrackChooseHandle);
            itemBgSpr.spriteName = borderNameArray[0];
        }

        bool islistened = false;

        bool chooseJudge = false;
        /// <summary>
        /// Runs on every TrackChooseHandle broadcast. Only the sending cell has chooseJudge set; it
        /// clears the flag and keeps its border.
        /// </summary>
        private void onChooseChanged()
        {
            if (chooseJudge)
            {
                chooseJudge = false;
                return;
            }
            itemBgSpr.spriteName = borderNameArray[1];
        }

        /// <summary>
        /// Only the icon is released here. The cell stays active, and its item, role and window
        /// references remain until the next InitUI.
        /// </summary>
        public void Clear()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                icomTex.mainTexture = null;
            }
        }

        private void OnDestroy()
        {
            if (islistened)
            {
                Messenger.RemoveListener(ClientRoom.TrackChooseHandle, onChooseChanged);
            }
        }
    }

}
