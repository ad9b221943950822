/*
 * Displays one boss skill as an icon and name, with an optional tooltip carrying the skill's name
 * and illustration; Hide deactivates the cell for unused slots.
 */
using UnityEngine;
using Config;

namespace Modules.UI
{
    public class UI_ConstellationBossSkillCell : MonoBehaviour
    {
        [SerializeField]
        private UISprite m_SpriteIcon;
        [SerializeField]
        private UILabel m_LabelDes;
        [SerializeField]
        private LittleTipsComponet m_LittleTipsComponet;
        public void Show(Item_t_star_sign_skill _data)
        {
            gameObject.SetActive(true);
            // The sprite name is a fixed prefix plus the config's icon value.
            m_SpriteIcon.spriteName = "boss_skill_" + _data.f_SkillIcon;
            m_LabelDes.text = _data.f_SkillName;

            if (m_LittleTipsComponet != null)
            {
                m_LittleTipsComponet.SetTitle(_data.f_SkillName).SetTips(_data.f_SkillIllustration).SetSprite(m_SpriteIcon);
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
