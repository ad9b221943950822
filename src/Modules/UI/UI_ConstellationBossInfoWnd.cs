/*
 * Shows the boss profile of a star sign: name, guard, blood type, hobby, character and one skill
 * cell per configured skill ID. OnShowWnd resolves the star sign to its boss config and fills the
 * labels and cells; the red background is loaded on show and released on hide.
 */
using ClientData;
using Config;
using System;
using UnityEngine;

namespace Modules.UI
{
    public class UI_ConstellationBossInfoWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelGuard;
        [SerializeField]
        private UILabel m_LabelBlood;
        [SerializeField]
        private UILabel m_LabelHobby;
        [SerializeField]
        private UILabel m_LabelCharacter;
        [SerializeField]
        private UI_ConstellationBossSkillCell[] m_BossSkill;
        [SerializeField]
        private UITexture m_TextureBack;

        private Common.ImageAssetItem m_SignBGElem;
        private Common.ImageAssetItem m_BGElem;

        #region override
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_constellation_boss_info;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = this.OnClickBtnClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // ExData must hold a boxed uint; 0 means the player's current star sign. The boss
            // config is found through the star sign config's f_BossID.
            uint starSignID = (uint)wndData.ExData;
            if(starSignID == 0)
               starSignID =  ClientStarSign.Singleton.CurrStarSignID;
            Item_t_star_sign_boss data = Config_t_star_sign_boss.Singleton.GetConfig(ClientStarSign.Singleton.GetStarSignData(starSignID).Config.f_BossID);
            m_LabelName.text = data.f_BossName;
            m_LabelGuard.text = data.f_Guard;
            m_LabelBlood.text = data.f_BloodType;
            m_LabelHobby.text = data.f_Hobby;
            m_LabelCharacter.text = data.f_Character;

            // Skill IDs are '|'-separated with empty entries dropped. Cells past the number of IDs
            // are hidden: with "11|12" and three cells, cells 0 and 1 show skills and cell 2 is
            // hidden. Each ID is parsed as a uint.
            string[] skillID = data.f_SkillID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < m_BossSkill.Length; ++i)
            {
                if (i + 1 > skillID.Length)
                {
                    m_BossSkill[i].Hide();
                    continue;
                }
                Item_t_star_sign_skill skillData = Config_t_star_sign_skill.Singleton.GetConfig(uint.Parse(skillID[i]));
                m_BossSkill[i].Show(skillData);
            }
            // Loaded only when no handle is held; OnHideWnd destroys it and nulls it, so each
            // showing loads the texture again.
            if(m_BGElem == null)
            {
                m_BGElem = new Common.ImageAssetItem("UI_BG/", "BG_Red2", false, false);
                m_BGElem.Load(() => {
                    m_TextureBack.mainTexture = m_BGElem.TexObject;
                });
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TextureBack.mainTexture = null;
            }
        }
        #endregion

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}
