/*
 * Gift detail popup that reuses the mall gift preview base, with its own window flag and
 * background texture. An arrow sprite shows only when more than eight reward items are listed.
 */
using UIExtensionTool;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 大礼详情界面
    /// </summary>
    public class UI_Gift_PreviewWnd : UI_Mall_Gift_PreviewWnd
    {
        [SerializeField] UISprite m_Arror;

        /// <summary>
        /// Opens the window synchronously and passes the list as its window data.
        /// </summary>
        public static void CrateWnd(List<uint> items)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_gift_preview, UIFlag.none, false, items);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_gift_preview;
        }

        protected override void SetTexture()
        {
            m_TxBg.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);
        }

        protected override void OnShowWndEx()
        {
            // Nine items show the arrow; eight or fewer hide it.
            m_Arror.gameObject.SetActive(m_RewardItemList.Count > 8);
        }
    }
}
