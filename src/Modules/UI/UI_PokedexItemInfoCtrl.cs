using ClientData;
using Common.Messenger;
using NewPlayer;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One pokedex suit on the honor window's detail page: its name for the role's sex and the role
    /// model dressed in it. A click asks the window to show (or hide) the cell's detail buttons.
    /// </summary>
    public class UI_PokedexItemInfoCtrl : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private GameObject m_Btns;

        private GameObject m_Obj;
        private UIPlayer m_Player;

        public GameObject CacheObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>Whether the detail buttons are showing.</summary>
        public bool IsShowing
        {
            get { return m_Btns.activeSelf; }
        }

        private void Start()
        {
            UIEventListener.Get(CacheObject).onClick = go => Messenger<UI_PokedexItemInfoCtrl>.Broadcast("RefreshPokedexDetailedBtnState", this);
        }

        public void ShowUI(Item_t_pokedex config, Sex_Type sex, UIPlayer player)
        {
            m_LabelName.text = sex == Sex_Type.Boy ? config.f_MalePokedexName : config.f_FemalePokedexName;
            m_Player = player;
            if (m_Player != null)
            {
                m_Player.PlayerModelTrans.gameObject.SetActive(true);
            }
            HideBtn();
        }

        /// <summary>Shows (true) or hides (false) the role model the cell was given.</summary>
        public void HideRoleModel(bool visible)
        {
            if (m_Player != null)
            {
                m_Player.PlayerModelTrans.gameObject.SetActive(visible);
            }
        }

        public void ShowBtn()
        {
            m_Btns.SetActive(true);
        }

        public void HideBtn()
        {
            m_Btns.SetActive(false);
        }
    }
}
