using UnityEngine;
using Common.Messenger;

namespace Modules.UI
{
    /// <summary>
    /// One tag in the news window's list: the news item's label, marked while it is the one shown;
    /// a click shows its item on the right.
    /// </summary>
    public class NewFlashTagItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private GameObject m_Selected;

        private GameObject m_Obj;

        public Item_t_newsflash CurrCfg { get; private set; }

        public GameObject CachedObj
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

        void Awake()
        {
            UIEventListener.Get(CachedObj).onClick = OnClickTag;
        }

        public void Init(Item_t_newsflash config)
        {
            CurrCfg = config;
            m_LabelName.text = config.f_Label;
            SetItemStatus(false);
            CachedObj.SetActive(true);
        }

        public void SetItemStatus(bool selected)
        {
            m_Selected.SetActive(selected);
        }

        private void OnClickTag(GameObject go)
        {
            Messenger<Item_t_newsflash>.Broadcast("RefrehNewFlashRightInfo", CurrCfg);
        }
    }
}
