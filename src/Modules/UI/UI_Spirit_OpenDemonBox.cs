/*
 * Runs the box-opening step of a sprite catch for a given catch mode: it loads five textures,
 * shows the boxes and sends an open request tagged with that mode on each click. OnShow stores the
 * mode and starts LoadAsset, which waits for all five load callbacks, applies the textures, reads
 * the open limit and the price list, and then runs the caller's callback. The first open is free
 * of any currency check, and later ones may route through a consume-tips window. OnOpenBoxRes
 * advances the price, hides the clicked box and shows the rewards, and it ends the catch right
 * away when no opens remain. OnHideWnd releases the textures.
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

    public class UI_Spirit_OpenDemonBox : MonoBehaviour
    {
        [SerializeField] private UITexture txBG;
        [SerializeField] private UITexture txDemon;
        [SerializeField] private UITexture txLight;
        [SerializeField] private UITexture txFont;
        [SerializeField] private UITexture[] txBoxs;
        [SerializeField] private UILabel lblLeftCountTips;
        [SerializeField] private UISprite spCurrency;

        private ImageAssetItem bgAsset;
        private ImageAssetItem demonAsset;
        private ImageAssetItem lightAsset;
        private ImageAssetItem fontAsset;
        private ImageAssetItem boxAsset;

        /// <summary>
        /// Caller's action from OnShow, run only after LoadAsset has applied the textures and
        /// parsed the prices.
        /// </summary>
        private Action onShowCallback;
        /// <summary>
        /// Stored by OnShow and passed with every open request, both on the free path and after the
        /// tips window.
        /// </summary>
        private ECatchSpriteNewDoTestType catchMode;
        private bool isLoadFinished;
        /// <summary>
        /// Counts finished texture loads toward the five started in LoadAsset, which resets it
        /// first.
        /// </summary>
        private int loadCount;

        /// <summary>
        /// Open prices from a '|' separated sundry value. The last entry is reused once openCount
        /// passes the end.
        /// </summary>
        private uint[] openAgainPrices;
        private uint curOpenPrices;
        /// <summary>
        /// Successful opens since LoadAsset last ran. While it is 0, OnClickBox skips the currency
        /// check.
        /// </summary>
        private int openCount;
        private MallCurrencyType openBoxCurrencyType;
        /// <summary>
        /// Box index taken from the clicked object's name, so each box must be named with its
        /// integer position in txBoxs.
        /// </summary>
        private int chooseIndex;

        /// <summary>
        /// Together with isDropChips, set by each successful response and read by OnCloseRewardWnd
        /// to decide whether to end the catch.
        /// </summary>
        private int leftCount;
        private bool isDropChips;

        private void Awake()
        {
            for (int i = 0; i < txBoxs.Length; i++)
            {
                // One handler serves every box, and OnClickBox tells them apart by GameObject
                // name.
                UIEventListener.Get(txBoxs[i].cachedGameObject).onClick = OnClickBox;
            }
        }

        private void OnEnable()
        {
            // Subscriptions exist only while this component is enabled, so a disabled panel
            // ignores open responses and reward-window closes.
            Messenger<GameMsg_S2C_Sprite_NewDoTestOpenBoxRes>.AddListener("Str_DoNewTestOpenBox", OnOpenBoxRes);
            Messenger.AddListener("ItemRewardWndClose", OnCloseRewardWnd);
        }

        private void OnDisable()
        {
            Messenger<GameMsg_S2C_Sprite_NewDoTestOpenBoxRes>.RemoveListener("Str_DoNewTestOpenBox", OnOpenBoxRes);
            Messenger.RemoveListener("ItemRewardWndClose", OnCloseRewardWnd);
        }

        public void OnShow(ECatchSpriteNewDoTestType mode, Action onShowComplete)
        {
            this.catchMode = mode;
            this.onShowCallback = onShowComplete;
            GameDefine.Mono.StartCoroutine(LoadAsset());
        }

        private System.Collections.IEnumerator LoadAsset()
        {
            this.isLoadFinished = false;
            this.loadCount = 0;
            this.bgAsset = new ImageAssetItem("UI_BG/", "BG_Common", true);
            this.demonAsset = new ImageAssetItem("SpiritImage/", "BG_Demon", true);
            this.lightAsset = new ImageAssetItem("SpiritImage/", "BG_Light", true);
            this.fontAsset = new ImageAssetItem("SpiritImage/", "BG_DemonBoxFont", true, true);
            this.boxAsset = new ImageAssetItem("ItemIcon/", "item_red_gifts4", true);

            this.bgAsset.Load(OnLoadComplete);
            this.demonAsset.Load(OnLoadComplete);
            this.lightAsset.Load(OnLoadComplete);
            this.fontAsset.Load(OnLoadComplete);
            this.boxAsset.Load(OnLoadComplete);

            // Waits frame by frame for OnLoadComplete to count all five loads before any texture
            // is read.
            while (!this.isLoadFinished)
            {
                yield return null;
            }

            this.txBG.mainTexture = bgAsset.TexObject;
            this.txDemon.mainTexture = demonAsset.TexObject;
            this.txLight.mainTexture = lightAsset.TexObject;
            this.txFont.mainTexture = fontAsset.TexObject;

            for (int i = 0; i < txBoxs.Length; i++)
            {
                this.txBoxs[i].mainTexture = boxAsset.TexObject;
                this.txBoxs[i].cachedGameObject.SetActive(true);
            }

            this.spCurrency.cachedGameObject.SetActive(false);
            // The first tip shows the configured value plus one; for example, a value of 4 shows
            // 5.
            int maxLeftCount = int.Parse(Config_t_system_config.Singleton.GetConfig(82u).f_value) + 1;
            this.lblLeftCountTips.text = string.Format(Localization.Get("还可开箱[00ff00]{0}[-]次，本次开箱免费"), maxLeftCount);

            Item_t_sundry repCfg = Config_t_sundry.Singleton.GetConfig(24u);
            this.openBoxCurrencyType = (MallCurrencyType)repCfg.f_CurrencyType;
            string[] pricesString = repCfg.f_Value.Split('|');
            this.openAgainPrices = new uint[pricesString.Length];
            for (int i = 0; i < pricesString.Length; i++)
            {
                // Each entry must parse as a uint or LoadAsset throws before the callback runs.
                // For example, "5|15" gives {5, 15}.
                this.openAgainPrices[i] = uint.Parse(pricesString[i]);
            }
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

            if (this.demonAsset != null)
            {
                this.demonAsset.Destroy();
                this.demonAsset = null;
                this.txDemon.mainTexture = null;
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

            // A shortfall after the first open offers the consume-tips window. If CreateWnd
            // returns false, the OK callback runs directly.
            if (openCount != 0 && !CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(this.openBoxCurrencyType, curOpenPrices))
            {
                if (!UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, PtToGemTipsCancelCallback, curOpenPrices))
                {
                    this.PtToGemTipsOkCallback();
                }
            }
            else
            {
                CSingleton<ClientSpirit>.Singleton.SendMsgDoNewTestOpenBox(catchMode);
            }
        }

        private void PtToGemTipsOkCallback()
        {
            uint ptCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(openBoxCurrencyType);
            // The missing amount is divided by ten and floored. For example, a price of 35 with 12
            // held gives 23 / 10 = 2.3, so 2 gems are checked.
            int tokenCost = (int)Mathf.Floor((this.curOpenPrices - ptCount) / 10f);
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.gem, (uint)tokenCost))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"));
                // Failing the gem check may end the catch through OnCloseRewardWnd if no opens are
                // left or a chip dropped.
                this.OnCloseRewardWnd();
            }
            else
            {
                CSingleton<ClientSpirit>.Singleton.SendMsgDoNewTestOpenBox(catchMode);
            }
        }

        private void PtToGemTipsCancelCallback()
        {
            this.OnCloseRewardWnd();
        }

        private void OnOpenBoxRes(GameMsg_S2C_Sprite_NewDoTestOpenBoxRes res)
        {
            if (res.m_nMsgCode == 0U)
            {
                // openCount is read before it is incremented. With prices {5, 15, 30}, successes
                // one to three set 5, 15 and 30, and every later success keeps 30.
                curOpenPrices = openCount < openAgainPrices.Length ? openAgainPrices[openCount] : openAgainPrices[openAgainPrices.Length - 1];
                this.openCount++;
                this.leftCount = res.m_nLeftCount;

                Debug.Log("LeftOpenCount: " + leftCount);

                this.isDropChips = false;
                // Stops at the first chip item; one chip is enough to flag the round.
                for (int i = 0; i < res.m_listItems.Count; i++)
                {
                    if (CSingleton<ClientSpirit>.Singleton.IsChip(res.m_listItems[i].m_nItemID))
                    {
                        isDropChips = true;
                        break;
                    }
                }

                UIManager.ShowUISync(UIFlag.ui_item_reward, res.m_listItems);

                if (res.m_nLeftCount > 0)
                {
                    // The count fills {0} and curOpenPrices fills {1}.
                    this.lblLeftCountTips.text = string.Format(Localization.Get("还可开箱[00ff00]{0}[-]次，本次开箱[00ff00]{1}[-]"), res.m_nLeftCount, curOpenPrices);
                    this.spCurrency.cachedGameObject.SetActive(true);
                    this.spCurrency.UpdateAnchors();
                }
                else
                {
                    // With no opens left, the catch ends here at once, and the later reward-window
                    // close runs the same check again.
                    OnCloseRewardWnd();
                }

                // Hides the last clicked box, since chooseIndex is overwritten on every click.
                this.txBoxs[chooseIndex].cachedGameObject.SetActive(false);
            }
            else
            {
                // Any non-zero code is shown through the localized text whose key is the code's
                // digits.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()));
            }
        }

        private void OnCloseRewardWnd()
        {
            // Hides the wheel window and sends the end-catching message only when no opens remain
            // or a chip dropped; otherwise the panel stays for the next box.
            if (leftCount == 0 || isDropChips)
            {
                UIManager.HideUIWnd(UIFlag.ui_spirit_whell_fortune);
                CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();
            }

        }
    }
}
