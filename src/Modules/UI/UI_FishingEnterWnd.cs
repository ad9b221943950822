/*
 * Shows one entry button for fishing. Create and Hide check whether the window is showing, so
 * repeated calls neither open it twice nor hide it when it is closed. The fishing parameter and
 * previous window id arrive through ExData, and a click passes both to UI_FishingBaitWnd. An
 * "IsShowFishUI" broadcast hides the window's object while it carries true and shows it again on
 * false.
 */
using UnityGMClient.Network.Utility;
using ClientData;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public class UI_FishingEnterWnd : UIWndBase
    {
        [SerializeField]
        private UISprite m_BtnEnter;            //入口

        private Room.FishingParameter m_FishingPar;
        private UIFlag m_preUIID;

        public static void Create(UIFlag preID, object exData)
        {
            if (!UIManager.IsUIShowing(UIFlag.ui_fishing_enter))
            {
                UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_enter, preID, false, exData);
            }
        }

        public static void Hide()
        {
            if (UIManager.IsUIShowing(UIFlag.ui_fishing_enter))
            {
                UIManager.HideUIWnd(UIFlag.ui_fishing_enter);
            }
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_fishing_enter;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnEnter.cachedGameObject).onClick = OnClickEnter;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener("IsShowFishUI", RefresnFishStatus);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener("IsShowFishUI", RefresnFishStatus);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // A show without ExData keeps the values from the previous show. m_FishingPar becomes
            // null if ExData is not a FishingParameter.
            if (wndData != null && wndData.ExData != null)
            {
                m_preUIID = wndData.PreUIID;
                m_FishingPar = wndData.ExData as Room.FishingParameter;
            }
        }

        public void OnClickEnter(GameObject go)
        {
            UI_FishingBaitWnd.Create(m_preUIID, m_FishingPar);
        }

        /// <summary>
        /// Deactivates the whole window object rather than closing it, so its listeners stay
        /// registered and a false broadcast can bring it back.
        /// </summary>
        private void RefresnFishStatus(bool isShowFishUI)
        {
            NGUITools.SetActive(gameObject, !isShowFishUI);
        }
    }

}
