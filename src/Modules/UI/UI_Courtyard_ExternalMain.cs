using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The courtyard's main window, open while the player is in a courtyard: it opens the
    /// courtyard's pets, spirits, settings, invitations, fields and warehouse.
    /// </summary>
    public class UI_Courtyard_ExternalMain : UIWndBase
    {
        [SerializeField] private GameObject m_BtnPet;
        [SerializeField] private GameObject m_BtnSpirit;
        [SerializeField] private GameObject m_BtnSetting;
        [SerializeField] private GameObject m_BtnInvite;
        [SerializeField] private GameObject m_BtnPlant;
        [SerializeField] private GameObject m_BtnWarehouse;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_external_main;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnPet).onClick = x => UI_Courtyard_Pet.Create(m_UIID);
            UIEventListener.Get(m_BtnSpirit).onClick = x => UI_Courtyard_Spirit.Create(m_UIID);
            UIEventListener.Get(m_BtnSetting).onClick = x => UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_setting, m_UIID);
            UIEventListener.Get(m_BtnInvite).onClick = x => UI_Courtyard_Invite.Create();
            UIEventListener.Get(m_BtnPlant).onClick = x => UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_plant_main, m_UIID);
            UIEventListener.Get(m_BtnWarehouse).onClick = x => UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_warehouse, m_UIID);
        }
    }
}
