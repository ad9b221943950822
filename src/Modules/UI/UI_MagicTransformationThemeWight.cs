using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One outfit set of the magic transformation window: its name in an input that renames it,
    /// and a frame when it is the chosen set. Clicks, focus and renames go to the window.
    /// </summary>
    public class UI_MagicTransformationThemeWight : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClickInput(UI_MagicTransformationThemeWight w, byte groupID);
            void OnSelect(UI_MagicTransformationThemeWight w, bool status, UIInput uiInput);
            void ChangeGroupName(byte id, string newName);
        }

        /// <summary>The longest name a set may have; the rename window sets it.</summary>
        private static int s_CharLimit = 8;

        [SerializeField]
        private UIInput m_InputName;
        [SerializeField]
        private GameObject m_ObjSelect;
        [SerializeField]
        private GameObject m_BtnRename;

        private ClientClothGroupData m_GroupData;
        private IHandler m_Handler;

        public byte GroupID
        {
            get { return m_GroupData.groupID; }
        }

        public string CurGroupName
        {
            get { return m_GroupData != null ? m_GroupData.groupName : null; }
        }

        /// <summary>
        /// Opens the rename window for the set; it sends its name back through the
        /// "ClothGroupChangeName" message.
        /// </summary>
        public static void Create(byte groupID)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_cloth_groups_change_name, UIFlag.none, false, groupID, UIFlag.ui_magic_translation_theatre);
        }

        public void GetCharLenght(int limit)
        {
            s_CharLimit = limit;
        }

        private void Awake()
        {
            UIEventListener.Get(m_InputName.gameObject).onClick = delegate
            {
                if (m_Handler != null)
                {
                    m_Handler.OnClickInput(this, GroupID);
                }
            };
            UIEventListener.Get(m_InputName.gameObject).onSelect = delegate(GameObject go, bool state)
            {
                if (m_Handler != null)
                {
                    m_Handler.OnSelect(this, state, m_InputName);
                }
            };
            UIEventListener.Get(m_BtnRename).onClick = delegate { Create(GroupID); };
            EventDelegate.Add(m_InputName.onSubmit, () =>
            {
                if (m_Handler != null && !string.IsNullOrEmpty(m_InputName.value) && m_InputName.value != CurGroupName)
                {
                    m_Handler.ChangeGroupName(GroupID, m_InputName.value);
                }
            });
        }

        public void OnShow(ClientClothGroupData data, int index, IHandler handler)
        {
            m_GroupData = data;
            m_Handler = handler;
            m_InputName.characterLimit = s_CharLimit;
            m_InputName.value = !string.IsNullOrEmpty(data.groupName) ? data.groupName :
                string.Format(Localization.Get("ClothGroup_DefaultName"), (index + 1).ToString());
            Show = true;
        }

        public void UpdateSelectState(byte curGroupID)
        {
            m_ObjSelect.SetActive(m_GroupData != null && curGroupID == m_GroupData.groupID);
        }

        public void UpdateGroupName(byte groupID, string groupName)
        {
            if (m_GroupData != null && groupID == m_GroupData.groupID)
            {
                m_GroupData.groupName = groupName;
                m_InputName.value = groupName;
            }
        }
    }
}
