using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One owned pet in the courtyard pet window: its icon and name, and whether it is on show.
    /// Show puts it in the slot the window has chosen; rename opens the pet name window.
    /// </summary>
    public class HomePetItemCtrl : MonoBehaviour
    {
        [SerializeField] private UITexture m_Icon;
        [SerializeField] private UILabel m_Name;
        [SerializeField] private GameObject m_ShownSign;
        [SerializeField] private GameObject m_BtnShow;
        [SerializeField] private GameObject m_BtnRename;

        private HomePetInfo m_Info;
        private UI_Courtyard_Pet m_Wnd;
        private ImageAssetItem m_IconAsset;

        private void Awake()
        {
            UIEventListener.Get(m_BtnShow).onClick = OnClickShow;
            UIEventListener.Get(m_BtnRename).onClick = OnClickRename;
        }

        public void InitUI(HomePetInfo info, UI_Courtyard_Pet wnd, bool isShown)
        {
            m_Info = info;
            m_Wnd = wnd;
            m_Name.text = Localization.Get(info.m_strName);
            m_ShownSign.SetActive(isShown);
            m_BtnShow.SetActive(!isShown);
            ClearIcon();
            m_IconAsset = new ImageAssetItem("ItemIcon/", Config_t_home_pet.Singleton.GetConfig(info.m_nTypeID).f_PetResources);
            m_IconAsset.Load(() => { m_Icon.mainTexture = m_IconAsset.TexObject; });
        }

        /// <summary>The answer comes back as "ChangeHomePetShowRes", which the window draws.</summary>
        private void OnClickShow(GameObject go)
        {
            ClientCourtyard.Singleton.ChangeHomePetShow(m_Wnd.PetPos, m_Info.m_nTypeID);
        }

        private void OnClickRename(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_setpetname, UIFlag.ui_courtyard_pet, false, m_Info);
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
