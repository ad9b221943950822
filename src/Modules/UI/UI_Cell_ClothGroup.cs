/*
 * Shows one outfit group in the outfit-groups window: an editable name, a selected highlight and a
 * horizontal strip of item icons. OnShow unlocks the group when the player's VIP level reaches the
 * group's requirement, drawing pooled item cells from UI_ClothGroupsWnd; otherwise it disables
 * input and shows an unlock hint. OnHide hands those cells back to the same window. Selecting,
 * renaming and name edits are passed to the window, which calls UpdateSelectState and
 * UpdateGroupName back on each group.
 */
using ClientData;
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_ClothGroup : MonoBehaviour
    {
        [SerializeField]
        private UIInput input_Name;
        [SerializeField]
        private UISprite sp_BG;
        [SerializeField]
        private UISprite sp_NameBG;
        [SerializeField]
        private Transform clothItemRoot;
        [SerializeField]
        private UIScrollView itemView;
        /// <summary>
        /// Horizontal spacing between item cells in the strip; the third cell, for example, sits at
        /// 2 × 114 = 228.
        /// </summary>
        [SerializeField]
        private float itemCellWidth = 114f;
        [SerializeField]
        private UILabel lbl_Unlock;
        [SerializeField]
        private GameObject openRoot;
        [SerializeField]
        private GameObject clickBox;

        private Transform m_Trans;
        private GameObject m_Obj;

        /// <summary>
        /// Assigned only in the unlocked branch of OnShow; the locked branch disables the colliders
        /// that would lead to calls on it.
        /// </summary>
        private UI_ClothGroupsWnd clothGroupWnd;
        private List<UI_Cell_ClothItem> clothList = new List<UI_Cell_ClothItem>();
        private byte groupID;
        /// <summary>
        /// The name shown when the group was filled, used in OnInputSelect to tell whether the
        /// player really changed it.
        /// </summary>
        private string curGroupName = "";
        /// <summary>
        /// Maximum length passed to CommonFunc.GetStringByLength whenever the name input changes.
        /// </summary>
        private int m_MaxCharLength = 12;
        /// <summary>
        /// Remembers the current highlight so UpdateSelectState changes sprites only when the state
        /// actually switches.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// 自身的物体
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        /// <summary>
        /// 自身的位置信息
        /// </summary>
        public Transform cachedTransform
        {
            get
            {
                if (this.m_Trans == null)
                {
                    this.m_Trans = this.transform;
                }
                return this.m_Trans;
            }
        }

        public byte GroupID
        {
            get
            {
                return groupID;
            }
        }

        private void Awake()
        {
            // Both the cell itself and the separate click box select the group.
            UIEventListener.Get(cachedGameObject).onClick = OnClickSelect;
            UIEventListener.Get(clickBox).onClick = OnClickSelect;
            EventDelegate.Set(input_Name.onChange, OnInputChange);
            UIEventListener.Get(input_Name.gameObject).onSelect = OnInputSelect;
        }

        /// <summary>
        /// Resets selection, then shows the stored name or, when it is empty, a localized default
        /// numbered from 1, so index 0 becomes group 1.
        /// </summary>
        public void OnShow(ClientData.ClientClothGroupData info, int index)
        {
            isSelected = false;
            groupID = info.groupID;
            input_Name.value = string.IsNullOrEmpty(info.groupName) ? string.Format(Localization.Get("ClothGroup_DefaultName"), (index + 1).ToString()) : info.groupName;
            curGroupName = input_Name.value;
            // Groups at or below the player's VIP level are interactive and get their item strip;
            // others have their colliders disabled so they cannot be selected or renamed.
            if (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.VipLevel >= info.openVipLevel)
            {
                sp_BG.spriteName = "new/bg_square_1";
                sp_NameBG.spriteName = "new/bg_square_4";
                input_Name.GetComponent<Collider>().enabled = true;
                cachedGameObject.GetComponent<Collider>().enabled = true;
                openRoot.SetActive(true);
                lbl_Unlock.cachedGameObject.SetActive(false);
                clothGroupWnd = (UI_ClothGroupsWnd)UIManager.GetUIWnd(UIFlag.ui_cloth_groups);
                int itemIndex = 0;
                // Cells are taken from the window's pool and laid out left to right in dictionary
                // order, one itemCellWidth apart.
                foreach (var item in info.dicCloths.Values)
                {
                    UI_Cell_ClothItem cell = clothGroupWnd.GetClothItemCell();
                    cell.cachedTransform.parent = clothItemRoot;
                    cell.cachedTransform.localScale = Vector3.one;
                    cell.cachedTransform.localRotation = Quaternion.identity;
                    cell.cachedTransform.localPosition = new Vector3(itemIndex++ * itemCellWidth, 0f, 0f);
                    cell.cachedGameObject.SetActive(true);
                    cell.OnShow(item);
                    clothList.Add(cell);
                }
            }
            else
            {
                sp_BG.spriteName = "new/bg_square_1";
                sp_NameBG.spriteName = "new/bg_square_4";
                input_Name.GetComponent<Collider>().enabled = false;
                cachedGameObject.GetComponent<Collider>().enabled = false;
                openRoot.SetActive(false);
                lbl_Unlock.cachedGameObject.SetActive(true);
                lbl_Unlock.text = string.Format(Localization.Get("ClothGroup_VIPDeblocking"), info.openVipLevel);
            }
            cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// Returns every pooled item cell to the window before clearing the list; the loop runs
        /// only when unlocked OnShow added cells and set clothGroupWnd.
        /// </summary>
        public void OnHide()
        {
            int j = clothList.Count;
            for (int i = 0; i < j; i++)
            {
                clothGroupWnd.RecycleClothItemCell(clothList[i]);
            }
            clothList.Clear();
            cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Highlights the group when selectID matches and clears the highlight when it does not;
        /// repeated calls with the same state change nothing.
        /// </summary>
        public void UpdateSelectState(byte selectID)
        {
            if (selectID == groupID && isSelected == false)
            {
                sp_BG.spriteName = "new/bg_square_4";
                isSelected = true;
            }
            else if (selectID != groupID && isSelected)
            {
                sp_BG.spriteName = "new/bg_square_1";
                isSelected = false;
            }
        }
        /// <summary>
        /// 修改分组名称
        /// </summary>
        public void UpdateGroupName(byte groupID, string groupName)
        {
            if (groupID == this.groupID)
            {
                if (isSelected == false)
                {
                    input_Name.defaultText = groupName;
                }
            }
        }

        private void OnClickSelect(GameObject go)
        {
            clothGroupWnd.SelectGroup(groupID);
        }

        private void OnInputChange()
        {
            // Cuts the typed name back to the length limit on every change.
            input_Name.value = CommonFunc.GetStringByLength(input_Name.value, m_MaxCharLength);
        }

        /// <summary>
        /// On losing focus, a non-empty name that differs from the one shown at OnShow is sent to
        /// the window as a rename, and the input is deselected.
        /// </summary>
        private void OnInputSelect(GameObject obj, bool status)
        {
            if (status == false && !string.IsNullOrEmpty(input_Name.value) && input_Name.value.Equals(curGroupName) == false)
            {
                clothGroupWnd.ChangeGroupName(groupID, input_Name.value);
                input_Name.isSelected = false;
            }
        }
    }
}
