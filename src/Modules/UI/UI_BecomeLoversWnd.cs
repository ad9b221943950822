/*
 * Shows a short "become lovers" window over the personal-info UI. Create opens it. Each show loads
 * the icon texture if none is held and plays the back-and-forth animation. Hiding releases the
 * texture again.
 */
using Common;

namespace Modules.UI
{
    using UnityEngine;
    
    public class UI_BecomeLoversWnd : UI_AutoSortDepthWnd
    {

        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private UITexture m_TxIcon;
        
        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_become_lovers;
            }
        }

        private ImageAssetItem m_iconAsset;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_become_lovers, UIFlag.none, false, null, UIFlag.none);
        }
        
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            
            if (m_iconAsset == null)
            {
                m_iconAsset = new ImageAssetItem("Personal/", "become_lovers", true, true);
                m_iconAsset.Load(() =>
                {
                    m_TxIcon.mainTexture = m_iconAsset.TexObject;

                });
            }

            // Assigned on every show so the reused animation closes the window once it reports
            // that it has shown.
            m_anim.OnShow = Close;
            m_anim.Show();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_iconAsset != null)
            {
                m_iconAsset.Destroy();
                // Clearing the field lets the next OnShowWnd load the icon again.
                m_iconAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}
