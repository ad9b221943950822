using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The catching challenge that a spirit point's game leads to (the wheel of fortune's demon, or
    /// the ordeal): it shows the demon's boxes (UI_Spirit_OpenDemonBox) in the challenge's mode, whose
    /// opens ask the server for the catch's rewards.
    /// </summary>
    public class UI_Spirit_Catch_New : UIWndBase
    {
        private static SpiritGameExData s_GameData;
        private static ECatchSpriteNewDoTestType s_Mode;

        private NGUIAssetItem m_BoxAsset;
        private UI_Spirit_OpenDemonBox m_DemonBox;

        /// <summary>The spirit point's game and the challenge's mode stay until the next Create.</summary>
        public static void Create(SpiritGameExData data, ECatchSpriteNewDoTestType mode)
        {
            s_GameData = data;
            s_Mode = mode;
            UIManager.ShowUISync(UIFlag.ui_spirit_new, UIFlag.ui_spirit_catch_new, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_catch_new;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (s_GameData == null)
            {
                return;
            }
            if (m_DemonBox != null)
            {
                m_DemonBox.OnShow(s_Mode, null);
                return;
            }
            m_BoxAsset = new NGUIAssetItem(UIFlag.ui_spirit.ToString(), "UI_Spirit_OpenDemonBox");
            m_BoxAsset.Load(() =>
            {
                GameObject go = m_BoxAsset.AddToUIRoot();
                go.transform.parent = CachedTransform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                m_DemonBox = go.GetComponent<UI_Spirit_OpenDemonBox>();
                m_DemonBox.OnShow(s_Mode, null);
            });
        }

        public override void OnHideWnd()
        {
            if (m_DemonBox != null)
            {
                m_DemonBox.OnHideWnd();
            }
            base.OnHideWnd();
        }
    }
}
