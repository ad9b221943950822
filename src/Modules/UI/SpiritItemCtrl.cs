using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One owned spirit in the courtyard spirit window: its icon, name and level, and whether its
    /// kind is on show. Show puts it in the slot the window has chosen.
    /// </summary>
    public class SpiritItemCtrl : MonoBehaviour
    {
        [SerializeField] private UITexture m_Icon;
        [SerializeField] private UILabel m_Name;
        [SerializeField] private UILabel m_Level;
        [SerializeField] private GameObject m_ShownSign;
        [SerializeField] private GameObject m_BtnShow;

        private ClientSpiritData m_Spirit;
        private UI_Courtyard_Spirit m_Wnd;
        private ImageAssetItem m_IconAsset;

        private void Awake()
        {
            UIEventListener.Get(m_BtnShow).onClick = OnClickShow;
        }

        public void InitUI(ClientSpiritData spirit, UI_Courtyard_Spirit wnd, bool isShown)
        {
            m_Spirit = spirit;
            m_Wnd = wnd;
            m_Name.text = spirit.SpiritName;
            SpiritCommonDef.SetSpiritNameColor(m_Name, spirit.Quality);
            m_Level.text = string.Format("Lv.{0}", spirit.CurrentLevel);
            m_ShownSign.SetActive(isShown);
            m_BtnShow.SetActive(!isShown);
            ClearIcon();
            m_IconAsset = new ImageAssetItem("ItemIcon/", spirit.Config.f_SpiritResources);
            m_IconAsset.Load(() => { m_Icon.mainTexture = m_IconAsset.TexObject; });
        }

        /// <summary>The answer comes back as "ChangeHomeSpriteShowRes", which the window draws.</summary>
        private void OnClickShow(GameObject go)
        {
            ClientCourtyard.Singleton.ChangeHomeSpriteShow(m_Wnd.SpritePos, m_Spirit.Config.f_SpiritID);
        }

        private void ClearIcon()
        {
            if (m_IconAsset != null)
            {
                m_Icon.mainTexture = null;
                m_IconAsset.Destroy();
                m_IconAsset = null;
            }
        }

        private void OnDestroy()
        {
            ClearIcon();
        }
    }
}
