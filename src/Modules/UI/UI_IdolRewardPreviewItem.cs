/*
 * Fills one reward-preview row from a reward table record: the title comes from the battle type
 * and the ranking string, and the icons and amounts come from f_Reward.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_IdolRewardPreviewItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_labelTitle;

        [SerializeField]
        private GameObject[] m_reward;

        [SerializeField]
        private UISprite[] m_sprite;

        [SerializeField]
        private UILabel[] m_labelCount;

        /// <summary>
        /// For battle type 1, the ranking strings "1", "2" and "3" show as is, "4|10" shows as
        /// "4~10", "11|16" as "11~16", and anything else as "16+". For any other type, rankings "8"
        /// down to "5" map to reward keys 1 to 4 and anything else to key 5.
        /// </summary>
        public void Init(Item_t_teambattle_reward item)
        {
            if (item.f_BattleType == 1)
            {
                if ("1".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = "1";
                }
                else if ("2".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = "2";
                }
                else if ("3".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = "3";
                }
                else if ("4|10".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = "4~10";
                }
                else if ("11|16".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = "11~16";
                }
                else
                {
                    m_labelTitle.text = "16+";
                }
            }
            else
            {
                if ("8".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = Localization.Get("IdolRewardPlayoffReward1");
                }
                else if ("7".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = Localization.Get("IdolRewardPlayoffReward2");
                }
                else if ("6".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = Localization.Get("IdolRewardPlayoffReward3");
                }
                else if ("5".Equals(item.f_Ranking))
                {
                    m_labelTitle.text = Localization.Get("IdolRewardPlayoffReward4");
                }
                else
                {
                    m_labelTitle.text = Localization.Get("IdolRewardPlayoffReward5");
                }
            }

            // Entries are split on '|', and each entry is "type,amount". For example, "3,50|2,100"
            // gives a gem icon with 50 and a pt icon with 100.
            string[] rewards = item.f_Reward.Split('|');
            // With exactly two entries and at least three slots, the third slot is hidden and the
            // second shifts 100 units right.
            if (rewards.Length == 2 && m_reward.Length > 2)
            {
                m_reward[2].SetActive(false);
                m_reward[1].transform.localPosition += Vector3.right * 100;
            }

            // Entry i fills m_sprite[i] and m_labelCount[i], so the arrays need at least as many
            // slots as there are entries, and each entry needs a comma before its amount.
            for (int i = 0; i < rewards.Length; i++)
            {
                string[] t = rewards[i].Split(',');
                // Type 16 uses Idol_icon, 3 uses gem, 2 uses pt, and any other type falls back to
                // gold.
                if ("16".Equals(t[0]))
                {
                    m_sprite[i].spriteName = "Idol_icon";
                }
                else if ("3".Equals(t[0]))
                {
                    m_sprite[i].spriteName = "new/gem";
                }
                else if ("2".Equals(t[0]))
                {
                    m_sprite[i].spriteName = "new/pt";
                }
                else
                {
                    m_sprite[i].spriteName = "new/gold";
                }
                m_labelCount[i].text = t[1];
            }

        }
    }
}
