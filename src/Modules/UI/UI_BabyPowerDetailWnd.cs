using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// What each level of one study ability unlocks (words, action cards, cloth formulas for the
    /// baby's sex), the levels the baby has reached lit and the others grey.
    /// </summary>
    public class UI_BabyPowerDetailWnd : UI_AutoSortDepthWnd
    {
        private class PowerDetailData
        {
            public EBabyAbilityType type;
            public int sex;
            public uint level;
        }

        private static readonly Color ReachedColor = Color.white;
        private static readonly Color UnreachedColor = Color.gray;

        [SerializeField] private GameObject m_btnClose;
        [SerializeField] private UILabel m_labelTitle;
        [SerializeField] private UILabel m_labelTemplate;
        [SerializeField] private UIGrid m_grid;
        [SerializeField] private UIScrollView m_scroll;

        private List<UILabel> m_rows = new List<UILabel>();

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_baby_power_detail; }
        }

        public static void Create(EBabyAbilityType type, int sex, uint level)
        {
            PowerDetailData data = new PowerDetailData { type = type, sex = sex, level = level };
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_power_detail, UIFlag.none, false, data, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_labelTemplate.gameObject.SetActive(false);
            UIEventListener.Get(m_btnClose).onClick = delegate { Close(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            PowerDetailData data = (PowerDetailData)wndData.ExData;
            m_labelTitle.text = Localization.Get(data.type.ToString());

            int count = 0;
            if (data.type == EBabyAbilityType.EBabyAbilityType_Language)
            {
                foreach (Item_t_baby_study1 row in Config_t_baby_study1.Singleton.Array)
                {
                    ShowRow(count++, row.f_AbilityLevel, row.f_UnlockDesc, data.level);
                }
            }
            else if (data.type == EBabyAbilityType.EBabyAbilityType_Motion)
            {
                foreach (Item_t_baby_study2 row in Config_t_baby_study2.Singleton.Array)
                {
                    ShowRow(count++, row.f_AbilityLevel, row.f_UnlockDesc, data.level);
                }
            }
            else if (data.type == EBabyAbilityType.EBabyAbilityType_DIY)
            {
                foreach (Item_t_baby_study3 row in Config_t_baby_study3.Singleton.Array)
                {
                    string desc = (Sex_Type)data.sex == BabyInfo.Sex.Male ? row.f_UnlockDesc_M : row.f_UnlockDesc_F;
                    ShowRow(count++, row.f_AbilityLevel, desc, data.level);
                }
            }
            for (int i = count; i < m_rows.Count; ++i)
            {
                m_rows[i].gameObject.SetActive(false);
            }
            m_grid.Reposition();
            m_scroll.ResetPosition();
        }

        private void ShowRow(int index, uint rowLevel, string desc, uint babyLevel)
        {
            if (m_rows.Count <= index)
            {
                m_rows.Add(NGUITools.AddChild(m_grid.gameObject, m_labelTemplate.gameObject).GetComponent<UILabel>());
            }
            UILabel row = m_rows[index];
            row.text = string.Format("Lv.{0} {1}", rowLevel, desc);
            row.color = rowLevel <= babyLevel ? ReachedColor : UnreachedColor;
            row.gameObject.SetActive(true);
        }
    }
}
