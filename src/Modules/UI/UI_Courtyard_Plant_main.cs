using System;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The courtyard's plant panel: whether one click plants (or fertilizes) every field it can,
    /// and the planting actions, during which the panel takes no clicks
    /// ("str_OnPlantPanelCanClick").
    /// </summary>
    public class UI_Courtyard_Plant_main : UIWndBase
    {
        [SerializeField] UICheckBox m_CheckOneClick;
        [SerializeField] GameObject m_ClickMask;

        public bool IsOnClickState
        {
            get { return m_CheckOneClick.value; }
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_plant_main;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener("str_OnPlantPanelCanClick", OnPlantPanelCanClick);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener("str_OnPlantPanelCanClick", OnPlantPanelCanClick);
        }

        private void OnPlantPanelCanClick(bool canClick)
        {
            m_ClickMask.SetActive(!canClick);
        }

        /// <summary>
        /// Runs onReady, which starts the player's action at the fields and sends its request.
        /// </summary>
        public void PreparePlantAction(eCourtyardPlantAction action, Action onReady)
        {
            if (onReady != null)
            {
                onReady();
            }
        }
    }
}
