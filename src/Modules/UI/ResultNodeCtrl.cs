using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 偶遇结果: the meet window's panel for a meet under way: the quest the pair runs (its name
    /// and description from t_quest_encounter), or, once the choice is made, the end of the
    /// quest; a tip shows when the partner liked the player.
    /// </summary>
    public class ResultNodeCtrl : MonoBehaviour
    {
        [SerializeField] GameObject taskNode;
        [SerializeField] GameObject overTaskNode;
        [SerializeField] GameObject beLikedTips;
        [SerializeField] UILabel taskNameLbl;
        [SerializeField] UILabel taskDescLbl;

        public void ShowTaskInfo(uint questId)
        {
            gameObject.SetActive(true);
            taskNode.SetActive(true);
            overTaskNode.SetActive(false);
            beLikedTips.SetActive(false);
            Item_t_quest_encounter quest = Config_t_quest_encounter.Singleton.GetConfig(questId);
            if (quest != null)
            {
                taskNameLbl.text = quest.f_Name;
                taskDescLbl.text = quest.f_Describe;
            }
        }

        public void ShowOverTaskInfo()
        {
            gameObject.SetActive(true);
            taskNode.SetActive(false);
            overTaskNode.SetActive(true);
        }

        public void RefreshBeLikedTips()
        {
            beLikedTips.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
