/*
 * Shows a list of purchasable level cells, one for each row of
 * Config_t_activity_starlight_buylevel, plus a label with the current purchase count against a
 * configured limit. InitWndOnAwake hooks up the close button and then calls GetData before
 * CreateItem. That order matters because CreateItem reads the config list and the parsed limit
 * that GetData fills. Cells are therefore built once per window instance, not on every show. When
 * Activity_StarAvenueBuyLevelRes arrives, BuyLevelRes shows a tip, refreshes every cell and
 * rewrites the limit label.
 */
using Common;
using Common.Messenger;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Modules.UI
{
    class UI_BuyLevelWnd : UIWndBase
    {
        /// <summary>
        /// Cells built by CreateItem, kept so that BuyLevelRes can refresh each one after a
        /// purchase response.
        /// </summary>
        private List<UI_CellBuyLevelItem> m_CellItem = new List<UI_CellBuyLevelItem>();
        private List<Item_t_activity_starlight_buylevel> m_BuyLevelConfig = new List<Item_t_activity_starlight_buylevel>();

        /// <summary>
        /// Opens this window synchronously under the ui_star_light parent flag.
        /// </summary>
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_star_light, (UIFlag.ui_level_buy), UIFlag.none, false);
        }

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private BackAndForthWindow m_anim;

        [SerializeField]
        private UISprite m_SpriteMask;

        [SerializeField]
        private Transform m_transWndBg;
        [SerializeField]
        private GameObject m_ObjCellBuyLevelItem;
        [SerializeField]
        private UIGrid m_GridItemRoot;
        [SerializeField]
        private UILabel m_LabelBuyLimit;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_level_buy;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Paired with the RemoveListener in RemoveMessage, so the handler is detached whenever
            // the window's messages are removed.
            Messenger.AddListener(ClientData.ClientActivity.Activity_StarAvenueBuyLevelRes, BuyLevelRes);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientData.ClientActivity.Activity_StarAvenueBuyLevelRes, BuyLevelRes);
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = delegate (GameObject go)
            {
                // Plays the hide animation and hands Close to the animation's OnHide callback.
                m_anim.Hide();
                m_anim.OnHide = Close;
            };
            GetData();
            CreateItem();
        }

        Item_t_system_config m_SystemConfig;
        /// <summary>
        /// Limit passed to each cell; it stays 0 when the config entry is missing.
        /// </summary>
        uint m_MaxBuyLevel;
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Resets the background to 10% scale and the mask to fully transparent each time the
            // window is shown.
            m_transWndBg.localScale = new Vector3(0.1f, 0.1f, 1f);
            m_SpriteMask.color = new Color(1f, 1f, 1f, 0f);

            if (m_SystemConfig != null)
            {
                // The limit part of the label is the raw f_value string, not the parsed
                // m_MaxBuyLevel.
                m_LabelBuyLimit.text = string.Format(Localization.Get("星光等级的购买上限:{0}/{1}"), ClientData.ClientActivity.Singleton.CurrBuyLevel, m_SystemConfig.f_value);
            }
        }

        public void GetData()
        {
            m_BuyLevelConfig = Config_t_activity_starlight_buylevel.Singleton.Array.ToList();
            m_SystemConfig = Config_t_system_config.Singleton.GetConfig(172);
            if (m_SystemConfig != null)
            {
                // On failure TryParse writes 0, so an unparsable value reaches the cells as a
                // limit of 0.
                uint.TryParse(m_SystemConfig.f_value, out m_MaxBuyLevel);
            }
        }
        public void CreateItem()
        {
            for (int i = 0, count = m_BuyLevelConfig.Count; i < count; i++)
            {
                // Each clone of the template goes under the grid root and is named after its row's
                // f_Index; a second call would add another full set of cells, since m_CellItem is
                // not cleared here.
                GameObject go = Object.Instantiate(m_ObjCellBuyLevelItem, m_GridItemRoot.transform);
                go.SetActive(true);
                go.name = m_BuyLevelConfig[i].f_Index.ToString();

                var cellItem = go.GetComponent<UI_CellBuyLevelItem>();
                m_CellItem.Add(cellItem);
                cellItem.Show(m_BuyLevelConfig[i], m_MaxBuyLevel);
            }
        }

        public void BuyLevelRes()
        {
            // Reads CurrLevelUpCount and CurrBuyLevel from the activity singleton as they stand
            // when this message is handled.
            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("星光等级+{0}"), ClientData.ClientActivity.Singleton.CurrLevelUpCount));
            for (int i = 0, count = m_CellItem.Count; i < count; i++)
            {
                m_CellItem[i].RefreshUI();
            }
            if (m_SystemConfig != null)
            {
                m_LabelBuyLimit.text = string.Format(Localization.Get("星光等级的购买上限:{0}/{1}"), ClientData.ClientActivity.Singleton.CurrBuyLevel, m_SystemConfig.f_value);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }
    }
}
