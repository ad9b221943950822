using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 精灵进化链: the spirits of the group it is handed (their f_Group in t_spirit), in the table's
    /// order, a name a label. A click on a spirit previews its skills, which hides this window
    /// while it shows; the back button goes back to the window it came from.
    /// </summary>
    public class UI_SpiritEvolveChainWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnBack;
        [SerializeField] private List<UILabel> m_LabelSpirits = new List<UILabel>();

        private readonly List<Item_t_spirit> m_Chain = new List<Item_t_spirit>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_evolve_chain;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnBack).onClick = OnClickBack;
            for (int i = 0; i < m_LabelSpirits.Count; i++)
            {
                int index = i;
                UIEventListener.Get(m_LabelSpirits[i].gameObject).onClick = go => OnClickSpirit(index);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData is the boxed uint group id.
            uint group = (uint)wndData.ExData;
            m_Chain.Clear();
            foreach (Item_t_spirit config in Config_t_spirit.Singleton.Array)
            {
                if (config.f_Group == group)
                {
                    m_Chain.Add(config);
                }
            }
            for (int i = 0; i < m_LabelSpirits.Count; i++)
            {
                m_LabelSpirits[i].gameObject.SetActive(i < m_Chain.Count);
                if (i < m_Chain.Count)
                {
                    m_LabelSpirits[i].text = m_Chain[i].f_SpiritName;
                }
            }
        }

        private void OnClickSpirit(int index)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_skill_preview, UIID, false, m_Chain[index].f_SpiritID);
        }

        private void OnClickBack(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, PreUIID, UIFlag.none, false, null, UIID);
        }
    }
}
