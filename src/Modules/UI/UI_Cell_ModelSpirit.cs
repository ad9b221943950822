using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A handbook page's spirit: the entry's spirit (the first id of its set) drawn into the
    /// cell's texture, with the entry's name; it lets the spirit go when the cell goes.
    /// </summary>
    public class UI_Cell_ModelSpirit : MonoBehaviour
    {
        [SerializeField]
        private UISpiritTextureCtrl m_spiritTexture;
        [SerializeField]
        private UILabel m_labelName;

        private UISpirit m_spirit;

        public void InitUI(Item_t_Illustratedhandbook cfg, UIWndBase parentWnd)
        {
            m_labelName.text = cfg.f_MaleName;
            ReleaseSpirit();
            if (cfg.MaleComposeIDList.Count == 0)
            {
                return;
            }
            AppInterface.GUIModule.CreateUISpirit(cfg.MaleComposeIDList[0], spirit =>
            {
                if (this == null)
                {
                    AppInterface.GUIModule.DestroyUISpirit(spirit.number);
                    return;
                }
                m_spirit = spirit;
                m_spiritTexture.TargetSpirit = spirit;
            });
        }

        private void ReleaseSpirit()
        {
            if (m_spirit != null)
            {
                m_spiritTexture.TargetSpirit = null;
                AppInterface.GUIModule.DestroyUISpirit(m_spirit.number);
                m_spirit = null;
            }
        }

        private void OnDestroy()
        {
            ReleaseSpirit();
        }
    }
}
