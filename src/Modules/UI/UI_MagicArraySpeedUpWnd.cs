/*
 * Sells reductions of the magic array cooldown in whole units. Each unit costs oneNumbPrices gems
 * and removes oneNumbTime minutes, both read from config on awake. maxTime is the cooldown divided
 * by 60 and rounded up. The buttons keep curAddNumb between 1 and ceil(maxTime / oneNumbTime). OK
 * re-reads the cooldown, clamps the selection, checks gems and sends the request. OnSpeedUpRes
 * then closes the window on success or shows an error.
 */
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_MagicArraySpeedUpWnd : UIWndBase
    {

        [SerializeField]
        private GameObject btnClose;

        [SerializeField]
        private UILabel lblOnePrices;
        [SerializeField]
        private UILabel lblUpTime;
        [SerializeField]
        private UILabel lblTotalPrices;

        [SerializeField]
        private GameObject btnMin;
        [SerializeField]
        private GameObject btnMax;
        [SerializeField]
        private GameObject btnSubOne;
        [SerializeField]
        private GameObject btnAddOne;
        [SerializeField]
        private GameObject btnOK;
        [SerializeField]
        private GameObject btnCancel;

        [SerializeField]
        private UILabel lblTime;

        protected override void SetWndFlag() {
            m_UIID = UIFlag.ui_spirit_magic_array_speed_up;
        }
        /// <summary>
        /// maxTime holds the remaining cooldown in whole minutes. curAddNumb holds the number of
        /// units selected.
        /// </summary>
        private int maxTime;
        private int oneNumbTime;
        private int oneNumbPrices;

        private int curAddTime = 1;
        private int curAddNumb = 1;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(btnMin).onClick = OnClickBtnMin;
            UIEventListener.Get(btnMax).onClick = OnClickBtnMax;
            UIEventListener.Get(btnOK).onClick = OnClickBtnOK;
            UIEventListener.Get(btnCancel).onClick = OnClickBtnCancel;
            UIContinuousClick.Get(btnSubOne).onClick = OnClickBtnSubOne;
            UIContinuousClick.Get(btnAddOne).onClick = OnClickBtnAddOne;
            // Both values are parsed once per window instance. int.Parse throws if the config text
            // is not an integer.
            oneNumbTime = int.Parse(Config_t_system_config.Singleton.GetConfig(70).f_value);
            oneNumbPrices = int.Parse(Config_t_sundry.Singleton.GetConfig(17).f_Value);
        }
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener("OnMagicArraySpeedUpRes", OnSpeedUpRes);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("OnMagicArraySpeedUpRes", OnSpeedUpRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Rounding up turns a cooldown of 130 into 3, since 130 / 60 is about 2.17.
            maxTime = Mathf.CeilToInt(CSingleton<ClientSpirit>.Singleton.MagicArrayCD() * 1f / 60);
            curAddTime = 1;
            // Every opening starts from one unit.
            curAddNumb = 1;

            UpdatePrices();
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }
        private void UpdatePrices()
        {
            // The localized strings are format templates carrying color tags. They show the unit
            // rate, the total minutes and the total gem cost.
            lblOnePrices.text = string.Format(Localization.Get("[ff4c7f]{0}/{1}[505050]分钟"),oneNumbPrices,oneNumbTime);
            lblUpTime.text = string.Format(Localization.Get("[ff4c7f]{0}[505050]分钟"), oneNumbTime * curAddNumb);
            lblTotalPrices.text = (oneNumbPrices * curAddNumb).ToString();
            lblTime.text = curAddNumb.ToString();
        }

        void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnClickBtnMin(GameObject go)
        {
            if (curAddNumb != 1)
            {
                curAddNumb = 1;
                UpdatePrices();
            }
        }

        private void OnClickBtnMax(GameObject go)
        {
            // For example, maxTime 25 and oneNumbTime 10 give 3 units, which buy 30 minutes and
            // cover the full cooldown.
            var tempMax = Mathf.CeilToInt((float)maxTime / oneNumbTime);
            if (curAddNumb != tempMax)
            {
                curAddNumb = tempMax;
                UpdatePrices();
            }
        }
        private void OnClickBtnSubOne()
        {
            // Never goes below one unit.
            if (curAddNumb - 1 <= 0)
            {
                return;
            }
            else
            {
                curAddNumb -= 1;
                UpdatePrices();
            }
        }


        private void OnClickBtnAddOne()
        {
            // Adding is allowed while the bought minutes stay below maxTime. With 25 and 10, two
            // units give 20, so a third is allowed, and three units give 30, which stops further
            // adds. This matches the Max button.
            if (curAddNumb * oneNumbTime < maxTime)
            {
                curAddNumb += 1;
                UpdatePrices();
            }
        }


        /// <summary>
        /// Set by OK and read when the result arrives, so the user can be told about an automatic
        /// reduction.
        /// </summary>
        private bool isOverdraw = false;

        void OnClickBtnOK(GameObject go)
        {
            // The cooldown keeps running while the window is open, so the maximum is recomputed
            // here. A selection above the new maximum is lowered and flagged.
            maxTime = Mathf.CeilToInt(CSingleton<ClientSpirit>.Singleton.MagicArrayCD() * 1f / 60);
            var tempMax = Mathf.CeilToInt((float)maxTime / oneNumbTime);

            isOverdraw = false;

            if (curAddNumb > tempMax)
            {
                curAddNumb = tempMax;
                isOverdraw = true;
                UpdatePrices();
            }

            // When the currency check fails, nothing is sent and no wait indicator is shown.
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(ClientData.MallCurrencyType.MallCurrencyType_Gem, (uint)(curAddNumb * oneNumbPrices)))
            {
                return;
            }
            UIMessageMgr.ShowMsgWait(true);
            // Sends the bought minutes as a short. OnSpeedUpRes clears the wait indicator.
            CSingleton<ClientSpirit>.Singleton.SendMsgMagicArraySpeedUp((short)(oneNumbTime * curAddNumb));
        }

        private void OnSpeedUpRes(uint resType)
        {
            UIMessageMgr.ShowMsgWait(false);
            // 0 means success. Any other result code is turned into text as a localization key.
            if (resType == 0)
            {
                if (isOverdraw)
                {
                    UIMessageMgr.ShowMessageTips(
                        Localization.Get("您填写加速时间超出最大可加速时间，为避免给您造成多余损失，系统自动修正为最大可加速时间。"));
                }
                // Closes through the same path as the close button.
                OnClickBtnClose(null);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()));
            }
        }

        void OnClickBtnCancel(GameObject go)
        {
            OnClickBtnClose(null);
        }
    }
}
