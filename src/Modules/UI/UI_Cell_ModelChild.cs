using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// A handbook page's child model: a child of the given sex wearing the entry's set for that
    /// sex, with the entry's name.
    /// </summary>
    public class UI_Cell_ModelChild : MonoBehaviour
    {
        [SerializeField]
        private UI_BabyTexture m_babyTexture;
        [SerializeField]
        private UILabel m_labelName;

        public void InitUI(Item_t_Illustratedhandbook cfg, Sex_Type sex)
        {
            bool isBoy = sex == Sex_Type.Boy;
            m_labelName.text = isBoy ? cfg.f_MaleName : cfg.f_FemaleName;
            m_babyTexture.BabyRenderer.CreateModel(BabyInfo.Stage.Child, sex, isBoy ? cfg.MaleComposeIDList : cfg.FeMaleComposeIDList);
        }
    }
}
