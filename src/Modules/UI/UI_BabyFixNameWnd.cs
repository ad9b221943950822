/*
 * Renames one baby. OnShowWnd shows its current name, splits the rename price between the player's
 * points and gems, and records in m_isEnough whether the balances cover it. ClickConfirm checks
 * the typed name and reads that flag last, then ChangeName sends the request. A successful reply
 * closes the window and resets the baby data and baby house windows when they are open.
 */
using UnityEngine;
using Config;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    internal sealed class UI_BabyFixNameWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private Transform m_root;
        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private GameObject m_btnClose;
        [SerializeField] private GameObject m_btnCancel;
        [SerializeField] private GameObject m_btnConfirm;
        [SerializeField] private UIInput m_inputOldName;
        [SerializeField] private UIInput m_inputNewName;

        [SerializeField] private GameObject m_gem;
        [SerializeField] private UILabel m_labelGemPrice;

        [SerializeField] private GameObject m_pt;
        [SerializeField] private UILabel m_labelPtPrice;


        protected override UIFlag UIFlag => UIFlag.ui_baby_fix_name;

        /// <summary>
        /// The baby goes in as extra data, and OnShowWnd reads it back from wndData.ExData.
        /// </summary>
        public static void Create(UnityGMClient.BabyInfo baby) => UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_fix_name, UIFlag.none, false, baby);

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Captured once, before any show, so OnShowWnd can put the point row back here before
            // it may shift it.
            m_ptPos = m_pt.transform.localPosition;
            UIEventListener.Get(m_btnClose).onClick = ClickClose;
            UIEventListener.Get(m_btnCancel).onClick = ClickClose;

            UIEventListener.Get(m_btnConfirm).onClick = ClickConfirm;
            EventDelegate.Add(m_inputNewName.onChange, OnNameChange);
        }

        private void ClickClose(GameObject go) => Hide();

        private void Hide()
        {
            m_anim.Hide();
            // Closing is left to the animation's hide callback rather than done here.
            m_anim.OnHide = Close;
        }

        private void OnNameChange()
        {
            // Runs on every edit and cuts the text to the same nickname limit that ClickConfirm
            // checks.
            m_inputNewName.value = CommonFunc.GetStringByLength(
              m_inputNewName.value,
              ClientData.ClientPlayer.NickNameLengthLimit);
        }


        private UnityGMClient.BabyInfo m_baby;

        private bool m_isEnough = true;
        private Vector3 m_ptPos;
        public override void OnShowWnd(UIWndData wndData)
        {
            m_baby = wndData.ExData as UnityGMClient.BabyInfo;

            base.OnShowWnd(wndData);
            m_root.localScale = new Vector3(.1f, .1f);
            m_anim.Show();
            var name = m_baby.m_strName;
            m_inputOldName.value = name;

            var cost = Config_t_baby_constant.Singleton.Array[0].f_ChangeNameCost;

            var pt = CSingleton<ClientData.ClientPlayer>.Singleton.GetCurrencyCount(MallCurrencyType.MallCurrencyType_Pt);
            var gem = CSingleton<ClientData.ClientPlayer>.Singleton.GetCurrencyCount(MallCurrencyType.MallCurrencyType_Gem);
            // The rows, the point row's position and the flag go back to their defaults here,
            // because the branches below only hide rows, shift the point row or clear the flag.
            m_gem.SetActive(true);
            m_pt.SetActive(true);
            m_pt.transform.localPosition = m_ptPos;
            m_isEnough = true;
            // Points cover the price, so only the point row shows, at the full price.
            if (pt >= cost)
            {
                m_gem.SetActive(false);
                m_labelPtPrice.text = cost.ToString();
            }
            else
            {
                // Points fall short, so the rest is priced at one gem per ten points; a cost of
                // 100 with 40 points gives (100 - 40) / 10 = 6 gems.
                var needGem = (cost - pt) / 10;
                if (gem >= needGem)
                {
                    m_labelGemPrice.text = needGem.ToString();
                    // With no points only the gem row shows; otherwise the point row shows the
                    // whole point balance as the part paid in points.
                    if (pt == 0)
                    {
                        m_pt.SetActive(false);
                    }
                    else
                    {
                        m_labelPtPrice.text = pt.ToString();
                        // Moves the point row right to make room for the gem row beside it. The
                        // offset is added to the row's starting position, restored on each show.
                        m_pt.transform.localPosition += (Vector3.right * 100);
                    }
                }
                else
                {
                    // Neither balance covers the price, so only the full price in points is shown.
                    m_gem.SetActive(false);
                    m_labelPtPrice.text = cost.ToString();

                    // Checked on confirm. It is reset on each show and set from the balances at
                    // that moment.
                    m_isEnough = false;
                }
            }
        }

        private void ClickConfirm(GameObject go)
        {
            // The checks run in order, and each stops at the first failure with a message: blank
            // after trimming, the same as the current name (compared untrimmed), containing a
            // sensitive word, over the length limit, and last the currency flag set in OnShowWnd.
            var name = m_inputNewName.value;
            var keyword = "";
            if (string.IsNullOrEmpty(name.Trim()))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("输入不能为空。"));
                return;
            }
            if (name == m_baby.m_strName)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("新名字与老名字一样。"));
                return;
            }

            if (FilterSensitiveWords.IsContainSensitiveWords(ref name, out keyword))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("ContainSensitiveWords"), keyword));
                return;
            }

            if (name.Length > ClientData.ClientPlayer.NickNameLengthLimit)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("昵称过长"));
                return;
            }

            var cost = Config_t_baby_constant.Singleton.Array[0].f_ChangeNameCost;
            if (m_isEnough)
            {
                ChangeName(name);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("货币不足！"));
                return;
            }
        }

        private void ChangeName(string newName)
        {
            // The request carries the baby's id. A message code of 0 means success, and any other
            // code is shown as the localized text keyed by its number.
            CSingleton<ClientBaby>.Singleton.ChangeName(m_baby.m_nID, newName, (msgcode) =>
            {
                if (msgcode == 0)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("改名成功"));
                    Close();

                    // Both windows are reset after the rename, and each is skipped when it is not
                    // open.
                    if (UIManager.GetUIWnd(UIFlag.ui_baby_data) is UI_BabyDataWnd wnd)
                    {
                        wnd.ResetWnd();
                    }
                    if (UIManager.GetUIWnd(UIFlag.ui_baby_house) is UI_BabyHouseWnd wnd2)
                    {
                        wnd2.ResetWnd();
                    }

                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(msgcode.ToString()));
                }
            });
        }

    }

}
