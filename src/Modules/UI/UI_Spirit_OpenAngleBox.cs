/*
 * Runs the box-opening step of a sprite catch: it loads five textures, shows a row of boxes and
 * sends an open request when one is clicked. OnShow starts LoadAsset, which waits for all five
 * load callbacks, applies the textures, reads the open limit and the price list, then runs the
 * caller's callback. The first open skips the currency check, and later ones compare currency
 * against curOpenPrices and may go through a consume-tips window. OnOpenBoxRes advances the price,
 * hides the clicked box and shows the rewards. OnCloseRewardWnd ends the catch when the reward
 * window closes with no opens left or a chip dropped.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using UnityEngine;
    using UnityGMClient.Network.Utility;
    using Common.Messenger;
    using System;
    using System.Collections;
    using UnityGMClient;
    using UnityGMClient.Network;

    public class UI_Spirit_OpenAngleBox : MonoBehaviour
    {
        [SerializeField] private UITexture txBG;
        [SerializeField] private UITexture txAngle;
        [SerializeField] private UITexture txLight;
        [SerializeField] private UITexture txFont;
        [SerializeField] private UITexture[] txBoxs;
        [SerializeField] private UILabel lblLeftCountTips;
        [SerializeField] private UISprite spCurrency;

        private ImageAssetItem bgAsset;
        private ImageAssetItem angleAsset;
        private ImageAssetItem lightAsset;
        private ImageAssetItem fontAsset;
        private ImageAssetItem boxAsset;

        /// <summary>
        /// Caller's action from OnShow, run at the end of LoadAsset once textures and prices are in
        /// place.
        /// </summary>
        private Action onShowCallback;
        private bool isLoadFinished;
        /// <summary>
        /// Reset by LoadAsset and raised by OnLoadComplete. isLoadFinished flips at 5, matching the
        /// five Load calls.
        /// </summary>
        private int loadCount;

        /// <summary>
        /// Parsed from a '|' separated sundry value. Entry n is the price set after the (n+1)th
        /// successful open, and the last entry repeats once the list runs out.
        /// </summary>
        private uint[] openAgainPrices;
        /// <summary>
        /// Price of the next open, set in OnOpenBoxRes. It is not checked while openCount is 0.
        /// </summary>
        private uint curOpenPrices;
        private int openCount;
        private MallCurrencyType openBoxCurrencyType;
        /// <summary>
        /// Index into txBoxs parsed from the clicked object's name, so each box object must be
        /// named with its integer position.
        /// </summary>
        private int chooseIndex;

        /// <summary>
        /// Set by each successful response and read by OnCloseRewardWnd, together with isDropChips,
        /// to decide whether the catch ends.
        /// </summary>
        private int leftCount;
        private bool isDropChips;

        private void Awake()
        {
            for (int i = 0; i < txBoxs.Length; i++)
            {
                // All boxes share one click handler and are told apart by their GameObject names.
                UIEventListener.Get(txBoxs[i].cachedGameObject).onClick = OnClickBox;
            }
        }

        private void OnEnable()
        {
            // Subscriptions follow the enabled state, so responses are only handled while this
            // panel is active.
            Messenger<GameMsg_S2C_Sprite_DestinyOpenBoxRes>.AddListener("OpenDestinyBoxRes", OnOpenBoxRes);
            Messenger.AddListener("ItemRewardWndClose", OnCloseRewardWnd);
        }

        private void OnDisable()
        {
            Messenger<GameMsg_S2C_Sprite_DestinyOpenBoxRes>.RemoveListener("OpenDestinyBoxRes", OnOpenBoxRes);
            Messenger.RemoveListener("ItemRewardWndClose", OnCloseRewardWnd);
        }

        public void OnShow(Action onShowComplete)
        {
            this.onShowCallback = onShowComplete;
            GameDefine.Mono.StartCoroutine(LoadAsset());
        }

        private System.Collections.IEnumerator LoadAsset()
        {
            this.isLoadFinished = false;
            this.loadCount = 0;

            this.bgAsset = new ImageAssetItem("UI_BG/", "BG_Common", true);
            this.angleAsset = new ImageAssetItem("SpiritImage/", "BG_Angle", true);
            this.lightAsset = new ImageAssetItem("SpiritImage/", "BG_Light", true);
            this.fontAsset =
                new ImageAssetItem("SpiritImage/", "BG_AngleBoxFont", true, true);
            this.boxAsset = new ImageAssetItem("ItemIcon/", "item_red_gifts4", true);

            this.bgAsset.Load(OnLoadComplete);
            this.angleAsset.Load(OnLoadComplete);
            this.lightAsset.Load(OnLoadComplete);
            this.fontAsset.Load(OnLoadComplete);
            this.boxAsset.Load(OnLoadComplete);

            // Polled once per frame until all five load callbacks have arrived; the textures are
            // read only after that.
            while (!this.isLoadFinished)
            {
                yield return null;
            }

            this.txBG.mainTexture = bgAsset.TexObject;
            this.txAngle.mainTexture = angleAsset.TexObject;
            this.txLight.mainTexture = lightAsset.TexObject;
            this.txFont.mainTexture = fontAsset.TexObject;

            for (int i = 0; i < txBoxs.Length; i++)
            {
                this.txBoxs[i].mainTexture = boxAsset.TexObject;
                this.txBoxs[i].cachedGameObject.SetActive(true);
            }

            this.spCurrency.cachedGameObject.SetActive(false);
            // The tip starts at the configured value plus one; for example, a value of 2 shows 3.
            int maxLeftCount = int.Parse(Config_t_system_config.Singleton.GetConfig(81u).f_value) + 1;
            this.lblLeftCountTips.text = string.Format(Localization.Get("还可开箱[00ff00]{0}[-]次，本次开箱免费"), maxLeftCount);

            Item_t_sundry repCfg = Config_t_sundry.Singleton.GetConfig(23u);
            this.openBoxCurrencyType = (MallCurrencyType)repCfg.f_CurrencyType;
            string[] pricesString = repCfg.f_Value.Split('|');
            this.openAgainPrices = new uint[pricesString.Length];
            for (int i = 0; i < pricesString.Length; i++)
            {
                // uint.Parse throws on an empty or non-numeric entry, such as one left by a
                // trailing '|'. A value of "10|20|30" gives {10, 20, 30}.
                this.openAgainPrices[i] = uint.Parse(pricesString[i]);
            }
            // Reset on each showing, so every showing starts on the free path in OnClickBox.
            this.openCount = 0;
            this.spCurrency.spriteName = CommonClass.GetCurrencySpriteName(openBoxCurrencyType);

            if (onShowCallback != null)
            {
                onShowCallback();
            }
        }

        private void OnLoadComplete()
        {
            loadCount++;
            if (loadCount == 5)
            {
                this.isLoadFinished = true;
            }
        }

        public void OnHideWnd()
        {
            if (this.bgAsset != null)
            {
                this.bgAsset.Destroy();
                this.bgAsset = null;
                this.txBG.mainTexture = null;
            }

            if (this.angleAsset != null)
            {
                this.angleAsset.Destroy();
                this.angleAsset = null;
                this.txAngle.mainTexture = null;
            }

            if (this.lightAsset != null)
            {
                this.lightAsset.Destroy();
                this.lightAsset = null;
                this.txLight.mainTexture = null;
            }

            if (this.fontAsset != null)
            {
                this.fontAsset.Destroy();
                this.fontAsset = null;
                this.txFont.mainTexture = null;
            }

            if (this.boxAsset != null)
            {
                for (int i = 0; i < txBoxs.Length; i++)
                {
                    this.txBoxs[i].mainTexture = null;
                }
                this.boxAsset.Destroy();
                this.boxAsset = null;
            }
        }

        private void OnClickBox(GameObject go)
        {
            chooseIndex = int.Parse(go.name);

            // After the first open, a shortfall offers the consume-tips window. When CreateWnd
            // returns false, the OK path runs at once instead.
            if (openCount != 0 && !CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(this.openBoxCurrencyType, curOpenPrices))
            {
                if (!UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, PtToGemTipsCancelCallback, curOpenPrices))
                {
                    this.PtToGemTipsOkCallback();
                }
            }
            else
            {
                // The wait indicator stays up until OnOpenBoxRes turns it off.
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientSpirit>.Singleton.SendMsgOpenDestinyBox();
            }
        }

        private void PtToGemTipsOkCallback()
        {
            uint ptCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(openBoxCurrencyType);
            // The shortfall is converted at ten to one and rounded down. For example, a price of
            // 50 with 23 held gives (50 - 23) / 10 = 2.7, so 2 gems are checked.
            int tokenCost = (int)Mathf.Floor((this.curOpenPrices - ptCount) / 10f);
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.gem, (uint)tokenCost))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"));
                // With too few gems, OnCloseRewardWnd may still end the catch, depending on
                // leftCount and isDropChips.
                this.OnCloseRewardWnd();
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientSpirit>.Singleton.SendMsgOpenDestinyBox();
            }
        }

        private void PtToGemTipsCancelCallback()
        {
            this.OnCloseRewardWnd();
        }

        private void OnOpenBoxRes(GameMsg_S2C_Sprite_DestinyOpenBoxRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (res.m_nRes == 0U)
            {
                // The price is picked before openCount goes up. With prices {10, 20}, the first
                // success sets 10 for the second open, the second success sets 20, and later ones
                // keep 20.
                curOpenPrices = openCount < openAgainPrices.Length ? openAgainPrices[openCount] : openAgainPrices[openAgainPrices.Length - 1];
                this.openCount++;
                this.leftCount = res.m_nLeftCount;

                this.isDropChips = false;
                // A single chip among the rewards is enough to flag the round, so the scan stops
                // at the first one.
                for (int i = 0; i < res.m_listItems.Count; i++)
                {
                    if (CSingleton<ClientSpirit>.Singleton.IsChip(res.m_listItems[i].m_nItemID))
                    {
                        isDropChips = true;
                        break;
                    }
                }

                UIManager.ShowUISync(UIFlag.ui_item_reward, res.m_listItems);

                // With no opens left, the tip keeps its old text, and ending the catch waits for
                // the reward window to close.
                if (res.m_nLeftCount > 0)
                {
                    // {0} shows the remaining count and {1} shows the price of the next open.
                    this.lblLeftCountTips.text = string.Format(Localization.Get("还可开箱[00ff00]{0}[-]次，本次开箱[00ff00]{1}[-]"), res.m_nLeftCount, curOpenPrices);
                    this.spCurrency.cachedGameObject.SetActive(true);
                    this.spCurrency.UpdateAnchors();
                }

                // Hides the box clicked last; chooseIndex is overwritten on every click.
                this.txBoxs[chooseIndex].cachedGameObject.SetActive(false);
            }
            else
            {
                // A non-zero result code is shown through the localized string keyed by the code's
                // digits.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()));
            }
        }

        private void OnCloseRewardWnd()
        {
            // Closes the wheel window and sends the end-catching message only when no opens remain
            // or a chip dropped. Otherwise the panel stays open for the next box.
            if (leftCount == 0 || isDropChips)
            {
                UIManager.HideUIWnd(UIFlag.ui_spirit_whell_fortune);
                CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();
            }
        }
    }
}
