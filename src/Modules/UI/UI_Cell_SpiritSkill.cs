/*
 * Shows a single spirit skill slot that can be clickable in two ways. The first Show draws a
 * growth skill from its index and level. The second Show looks up a battle skill in the spirit
 * skill config and fills the battle icon, level text and name from that record. Both icons go to
 * one click handler, which chooses its message by whether a battle skill record is held.
 */
using System;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;
using Modules.UI;
using System.Linq;
using UnityEngine;

namespace Modules.UI{
	public class UI_Cell_SpiritSkill : MonoBehaviour {

		/// <summary>
		/// The declared order fixes the byte that OnClickSkill broadcasts: Gain is 0, Carry is 1,
		/// and FullSkill1 through FullSkill4 are 2 to 5.
		/// </summary>
		enum eSkillType
		{
			Gain=0,Carry,
			FullSkill1,FullSkill2,FullSkill3,FullSkill4,
		};        
		[SerializeField]private eSkillType skillType = eSkillType.Gain;
		[SerializeField]private UISprite spIcon;
		[SerializeField]private UILabel lblLevel;
        [SerializeField] private UILabel lbl_BattleSkillName;
        [SerializeField] private UITextureEx spIcon_BattleSkill;

        /// <summary>
        /// Only the battle-skill Show assigns this field. The index-based Show leaves it unchanged.
        /// </summary>
        private Item_t_spirit_skill skillInfo;
        private GameObject m_Obj;
		public GameObject cachedGameObject
		{
			get
			{
				if(m_Obj == null)
				{
					m_Obj = gameObject;
				}
				return m_Obj;
			}
		}
		void Awake()
		{
			UIEventListener.Get (spIcon.cachedGameObject).onClick = OnClickSkill;
            if (spIcon_BattleSkill != null) {
                UIEventListener.Get(spIcon_BattleSkill.gameObject).onClick = OnClickSkill;
            }
		}

		public void Show(byte skillIndex,uint lvl, UI_SpiritCultivateWnd wnd)	{
			cachedGameObject.SetActive (true);
			if (skillType == eSkillType.Gain) {
				// The sprite names are one-based, so skillIndex 0 gives "skill_1_1". For the
				// FullSkill types neither branch runs, and only the object is activated.
				spIcon.spriteName = string.Format("skill_1_{0}", skillIndex + 1);
				lblLevel.text = "Lv" + lvl.ToString();
			}else if (skillType == eSkillType.Carry) {
				spIcon.spriteName = string.Format("skill_1_{0}", skillIndex + 1);
				lblLevel.text = "Lv" + lvl.ToString();
			}
		}

        public void Show(UnityGMClient.SpriteSkill battleSkill) {
            cachedGameObject.SetActive(true);
            // The record is matched on skill id. The next lines read it directly.
            skillInfo = Config_t_spirit_skill.Singleton.Array.FirstOrDefault(x => x.f_SkillID == battleSkill.m_nSkillID);
            // Hides the growth-skill sprite so only the battle icon texture is visible.
            spIcon.gameObject.SetActive(false);
            spIcon_BattleSkill.SetMainTexture("SpriteBattleSkillIcon/", skillInfo.f_SkillIcon);
            lblLevel.text = $"Lv{skillInfo.f_LevelText}";
            lbl_BattleSkillName.text = skillInfo.f_SkillName;
        }

		void OnClickSkill(GameObject go)
		{
            // With no battle skill bound, the cell asks for the skill panel and passes its own
            // type as a byte, for example Carry sends 1.
            if (skillInfo == null) {
                Messenger<byte>.Broadcast("ShowSpiritSkillPanel", (byte)skillType);
            } else {
                Messenger<Item_t_spirit_skill>.Broadcast("Str_OnShowBattleSkillInfo", skillInfo);
            }
		
		}
	}
}
