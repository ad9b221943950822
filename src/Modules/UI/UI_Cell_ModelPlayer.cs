using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A handbook page's character: a character of the given sex wearing the entry's set for
    /// that sex, with the entry's name.
    /// </summary>
    public class UI_Cell_ModelPlayer : MonoBehaviour
    {
        [SerializeField]
        private UI_CharacterRenderer m_characterRenderer;
        [SerializeField]
        private UILabel m_labelName;


        public void InitUI(Item_t_Illustratedhandbook cfg, Sex_Type sex, UIWndBase parentWnd)
        {
            bool isBoy = sex == Sex_Type.Boy;
            m_labelName.text = isBoy ? cfg.f_MaleName : cfg.f_FemaleName;
            m_characterRenderer.Show(sex, isBoy ? cfg.MaleComposeIDList : cfg.FeMaleComposeIDList);
        }
    }
}
