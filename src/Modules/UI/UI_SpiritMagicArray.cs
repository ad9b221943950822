using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The spirits' magic array: a slot is picked with its button, and a spirit cell's place button
    /// puts that spirit in the picked slot; the cells show which spirits are placed, the label the
    /// cooldown left, and the speed-up button buys it off.
    /// </summary>
    public class UI_SpiritMagicArray : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnSpeedUp;
        [SerializeField] private GameObject[] m_Slots;
        [SerializeField] private UIGrid m_GridSpirits;
        [SerializeField] private UI_Cell_MagicArraySpirit m_CellTemplate;
        [SerializeField] private UILabel m_LabelCD;

        private readonly List<UI_Cell_MagicArraySpirit> m_Cells = new List<UI_Cell_MagicArraySpirit>();
        private int m_SelectedSlot;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_magic_array;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
            UIEventListener.Get(m_BtnSpeedUp).onClick = go =>
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_magic_array_speed_up, UIFlag.ui_spirit_magic_array);
            for (int i = 0; i < m_Slots.Length; i++)
            {
                int slot = i;
                UIEventListener.Get(m_Slots[i]).onClick = go => m_SelectedSlot = slot;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            CSingleton<ClientSpirit>.Singleton.SpiritEvent += OnSpiritEvent;
            m_SelectedSlot = 0;
            List<ClientSpiritData> spirits = CSingleton<ClientSpirit>.Singleton.GetAllOwnedSpiritList();
            for (int i = 0; i < spirits.Count; i++)
            {
                if (m_Cells.Count <= i)
                {
                    m_Cells.Add(NGUITools.AddChild(m_GridSpirits.gameObject, m_CellTemplate.gameObject).GetComponent<UI_Cell_MagicArraySpirit>());
                }
                m_Cells[i].Show(spirits[i], this);
                m_Cells[i].UpdateState();
            }
            for (int i = spirits.Count; i < m_Cells.Count; i++)
            {
                m_Cells[i].Hide();
            }
            m_GridSpirits.Reposition();
            ShowCD();
        }

        public override void OnHideWnd()
        {
            CSingleton<ClientSpirit>.Singleton.SpiritEvent -= OnSpiritEvent;
            base.OnHideWnd();
        }

        /// <summary>A spirit cell's place button: the spirit goes into the slot picked.</summary>
        public void OnChangeSpirit(string singleID)
        {
            CSingleton<ClientSpirit>.Singleton.SendMsgMagicArrayReplace((byte)m_SelectedSlot, singleID);
        }

        private void OnSpiritEvent(bool changed)
        {
            foreach (UI_Cell_MagicArraySpirit cell in m_Cells)
            {
                if (cell.cachedGameObject.activeSelf)
                {
                    cell.UpdateState();
                }
            }
            ShowCD();
        }

        private void ShowCD()
        {
            m_LabelCD.text = Mathf.CeilToInt(CSingleton<ClientSpirit>.Singleton.MagicArrayCD() / 60f).ToString();
        }
    }
}
