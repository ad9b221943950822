using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A dance invite the role received in the ball room: the inviter's name, accept and refuse;
    /// when the inviter withdraws, a tip shows for a moment before the cell hides.
    /// </summary>
    public class UI_Cell_DanceBall_InviteDance : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_btnAccept;
        [SerializeField] GameObject m_btnRefuse;
        [SerializeField] GameObject m_objCancelTips;

        private const float CancelTipsTime = 2f;
        private UI_DanceBall_RoomWnd m_wnd;

        /// <summary>The inviter; 0 while the cell is free.</summary>
        public uint roleID { get; private set; }

        /// <summary>The cell holds an invite (it may be hidden while the room hides its panels).</summary>
        public bool isShow { get; private set; }

        void Awake()
        {
            UIEventListener.Get(m_btnAccept).onClick = OnClickAccept;
            UIEventListener.Get(m_btnRefuse).onClick = OnClickCancel;
        }

        /// <summary>
        /// Shows an invite; while the role's own invite waits for an answer it cannot accept
        /// another.
        /// </summary>
        public void InitInfo(uint inviterID, string name, Sex_Type sex, ushort frameID, UI_DanceBall_RoomWnd wnd, bool isOwnInviteWaiting)
        {
            CancelInvoke("Hide");
            roleID = inviterID;
            m_wnd = wnd;
            isShow = true;
            m_labelName.text = name;
            m_labelName.color = sex == Sex_Type.Boy ? ChatCommonDef.NameColor_Boy : ChatCommonDef.NameColor_Girl;
            m_btnAccept.SetActive(!isOwnInviteWaiting);
            m_btnRefuse.SetActive(true);
            m_objCancelTips.SetActive(false);
            gameObject.SetActive(true);
        }

        /// <summary>The room hides or shows its panels; a cell that holds an invite follows.</summary>
        public void HideObj(bool state)
        {
            gameObject.SetActive(state);
        }

        public void ShowCancelTips()
        {
            m_btnAccept.SetActive(false);
            m_btnRefuse.SetActive(false);
            m_objCancelTips.SetActive(true);
            Invoke("Hide", CancelTipsTime);
        }

        public void Hide()
        {
            CancelInvoke("Hide");
            roleID = 0;
            isShow = false;
            gameObject.SetActive(false);
        }

        private void OnClickAccept(GameObject go)
        {
            m_wnd.AcceptInvite(roleID);
        }

        /// <summary>Refuses the invite.</summary>
        public void OnClickCancel(GameObject go)
        {
            m_wnd.ReduceInvite(roleID);
        }
    }
}
