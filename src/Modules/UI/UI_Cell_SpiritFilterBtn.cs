using System;
using ClientData;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One option of the spirit filter window (a style, star level, rarity, skill style or
    /// attribute): its name and whether it is chosen. A click turns it and tells the window.
    /// </summary>
    public class UI_Cell_SpiritFilterBtn : MonoBehaviour
    {
        [SerializeField]
        private UILabel lbl_Name;
        [SerializeField]
        private GameObject obj_Selected;

        private void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void LoadInfo(Enum option, bool isSelected)
        {
            lbl_Name.text = Localization.Get(option.GetType().Name + "_" + option);
            obj_Selected.SetActive(isSelected);
        }

        public void SetDragScrollView(UIScrollView view)
        {
            UIDragScrollView drag = GetComponent<UIDragScrollView>();
            if (drag != null)
            {
                drag.scrollView = view;
            }
        }

        private void OnClickSelf(GameObject go)
        {
            obj_Selected.SetActive(!obj_Selected.activeSelf);
            Messenger<GameObject>.Broadcast(ClientSpirit.Str_OnClickFilterOption, gameObject);
        }
    }
}
