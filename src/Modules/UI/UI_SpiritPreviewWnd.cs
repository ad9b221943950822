using ClientData;
using UnityEngine;
using static Common.AppInterface;

namespace Modules.UI
{
    /// <summary>
    /// Shows the spirit that a spirit item gives (its gene: the spirit's config id and the number
    /// its gene adds): the spirit's model, name and star, and that number; the close button hides it.
    /// </summary>
    public class UI_SpiritPreviewWnd : UIWndBase
    {
        private class Payload
        {
            public uint spiritID;
            public uint count;
        }

        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelStar;
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private UISpiritTextureCtrl m_TextureCtrl;

        public static void CreateSpiritPreviewWnd(uint spiritID, uint count)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_preview, UIFlag.none, false, new Payload { spiritID = spiritID, count = count });
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_preview;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Payload payload = wndData != null ? wndData.ExData as Payload : null;
            if (payload == null)
            {
                return;
            }
            Item_t_spirit config = Config_t_spirit.Singleton.GetConfigById(payload.spiritID);
            if (config == null)
            {
                return;
            }
            m_LabelName.text = config.f_SpiritName;
            m_LabelStar.text = config.f_SpiritStar.ToString();
            m_LabelCount.text = payload.count.ToString();
            DestroySpirit();
            GUIModule.CreateUISpirit(payload.spiritID, spirit => m_TextureCtrl.TargetSpirit = spirit);
        }

        public override void OnHideWnd()
        {
            DestroySpirit();
            base.OnHideWnd();
        }

        private void DestroySpirit()
        {
            if (m_TextureCtrl.TargetSpirit != null)
            {
                GUIModule.DestroyUISpirit(m_TextureCtrl.TargetSpirit.number);
                m_TextureCtrl.TargetSpirit = null;
            }
        }
    }
}
