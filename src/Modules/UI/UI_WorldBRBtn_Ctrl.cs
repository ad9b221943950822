using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The world window's bottom-right buttons: a switch opens and closes the group, whose buttons
    /// open the bag, the tasks and the society windows; the dance regiment button shows its small
    /// buttons beside it. The bag and mission sprites carry their red points.
    /// </summary>
    public class UI_WorldBRBtn_Ctrl : MonoBehaviour
    {
        [SerializeField] private GameObject m_BtnSwitch;           //展开/收起
        [SerializeField] private GameObject m_Root;                //按钮组
        [SerializeField] private GameObject m_BtnBag;              //背包
        [SerializeField] private GameObject m_BtnMission;          //任务
        [SerializeField] private GameObject m_BtnSociety;          //社交
        [SerializeField] private GameObject m_BtnDanceRegiment;    //舞团
        [SerializeField] private GameObject m_DanceRegimentBtns;   //舞团小按钮
        public UISprite RedPointParent_Bag;
        public UISprite RedPointParent_Mission;

        private UI_WorldWnd m_WorldWnd;

        public bool WasOpen { get; private set; }

        public void InitOnAwake(UI_WorldWnd worldWnd)
        {
            m_WorldWnd = worldWnd;
            UIEventListener.Get(m_BtnSwitch).onClick = ClickSwitch;
            UIEventListener.Get(m_BtnBag).onClick = ClickBag;
            UIEventListener.Get(m_BtnMission).onClick = ClickMission;
            UIEventListener.Get(m_BtnSociety).onClick = ClickSociety;
            UIEventListener.Get(m_BtnDanceRegiment).onClick = ClickDanceRegiment;
        }

        public void ResetOnShow()
        {
            CloseBRBtn();
            CloseDanceRegimentBtns();
        }

        public void OnHide()
        {
            CloseDanceRegimentBtns();
        }

        public void OpenBRBtn()
        {
            WasOpen = true;
            m_Root.SetActive(true);
        }

        public void CloseBRBtn()
        {
            WasOpen = false;
            m_Root.SetActive(false);
        }

        public void CloseDanceRegimentBtns()
        {
            m_DanceRegimentBtns.SetActive(false);
        }

        private void ClickSwitch(GameObject go)
        {
            if (WasOpen)
            {
                CloseBRBtn();
                CloseDanceRegimentBtns();
            }
            else
            {
                OpenBRBtn();
            }
        }

        private void ClickBag(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag, m_WorldWnd.UIID);
        }

        private void ClickMission(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, m_WorldWnd.UIID);
        }

        private void ClickSociety(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_society, m_WorldWnd.UIID);
        }

        private void ClickDanceRegiment(GameObject go)
        {
            m_DanceRegimentBtns.SetActive(!m_DanceRegimentBtns.activeSelf);
        }
    }
}
