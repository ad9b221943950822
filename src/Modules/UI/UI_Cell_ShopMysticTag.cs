/*
 * Acts as one selectable tab in the mystic shop list. Init stores the shop's config row and a
 * selection callback, writes the shop name into both labels and activates the tab. UpdateState
 * compares a shop ID with this tab's f_ShopID and turns on either the selected or the unselected
 * object. A click reports this tab's f_ShopID through the callback, which is how the owning window
 * learns the choice.
 */
using System;
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_ShopMysticTag : MonoBehaviour
    {
        [SerializeField]
        private GameObject objSelected;
        [SerializeField]
        private GameObject objUnselected;
        [SerializeField]
        private UILabel lblName1;
        [SerializeField]
        private UILabel lblName2;
        private bool isSelected;
        [HideInInspector]
        public Item_t_shop_mystic info;
        private Action<uint> ChooseCallback;
        
        private void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelect;
        }

        public void Init(Item_t_shop_mystic shopInfo, Action<uint> callback)
        {
            info = shopInfo;
            lblName1.text = shopInfo.f_ShopName;
            lblName2.text = lblName1.text;
            ChooseCallback = callback;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Exactly one of the two objects is active: selected when id matches this tab's shop,
        /// unselected otherwise.
        /// </summary>
        public void UpdateState(uint id)
        {
            objSelected.SetActive(id == info.f_ShopID);
            objUnselected.SetActive(id != info.f_ShopID);
        }

        /// <summary>
        /// Does nothing if Init has not supplied a callback yet.
        /// </summary>
        private void OnClickSelect(GameObject go)
        {
            if (ChooseCallback != null)
            {
                ChooseCallback(info.f_ShopID);
            }
        }
    }
}
