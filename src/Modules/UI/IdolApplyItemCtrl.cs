/*
 * Displays one row of a pending idol application list and passes the viewer's decision to the
 * owning window. Show fills the labels from an IdolApplyInfo and stores it with the window
 * reference. It also alternates the row background through a static counter shared by every row,
 * and adds or updates a VIP icon beside the name. Start wires the agree, refuse and name clicks,
 * and each one does nothing until Show has supplied both a window and an info. ResetCounter sets
 * the alternation back so the next row shown uses the first background.
 */
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class IdolApplyItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite itemBgSpr;
        [SerializeField]
        private GameObject vipNode;
        [SerializeField]
        private UILabel vipLbl;
        [SerializeField]
        private UILabel nameLbl;
        [SerializeField]
        private UILabel levelLbl;
        [SerializeField]
        private UILabel musicFeelLbl;
        [SerializeField]
        private UILabel rythmLbl;
        [SerializeField]
        private UILabel skillLbl;
        [SerializeField]
        private UILabel bodyLbl;
        [SerializeField]
        private GameObject agreeBtn;
        [SerializeField]
        private GameObject refuseBtn;

        private GameObject cachedGameObject;
        /// <summary>
        /// Caches gameObject on first access; Show reads it through this property when activating
        /// the row.
        /// </summary>
        public GameObject CachedGameObject
        {
            get
            {
                if (null == cachedGameObject)
                {
                    cachedGameObject = gameObject;
                }

                return cachedGameObject;
            }
        }

        private void Start()
        {
            UIEventListener.Get(agreeBtn).onClick = OnClickAgreeBtn;
            UIEventListener.Get(refuseBtn).onClick = OnClickRefuseBtn;
            // The name label itself is clickable and opens the applicant's player board.
            UIEventListener.Get(nameLbl.cachedGameObject).onClick = OnClickNameLbl;
        }

        private void OnClickAgreeBtn(GameObject go)
        {
            ReplyApplHandle(true);
        }

        private void OnClickRefuseBtn(GameObject go)
        {
            ReplyApplHandle(false);
        }

        private void OnClickNameLbl(GameObject go)
        {
            // Needs both a window and an info from an earlier Show; a Show with null info replaces
            // the window but keeps the previous CurrInfo.
            if (null != CurrWnd && CurrInfo != null)
            {
                UI_Chat_PlayerBoardWnd.CreateUI(CurrInfo.roleId, UIFlag.ui_idol_combination, null);
            }
        }

        private void ReplyApplHandle(bool isAllow)
        {
            if (null != CurrWnd && CurrInfo != null)
            {
                // The window receives the applicant's roleId and the decision; this row does not
                // hide or change itself here.
                CurrWnd.ReplyApplyHandle(CurrInfo.roleId, isAllow);
            }
        }

        /// <summary>
        /// Shared by all rows: even values pick the first background and odd values the second, so
        /// rows 0, 1 and 2 get first, second and first.
        /// </summary>
        private static int counter = 0;
        private UI_VIPIcon m_vipIcon;
        public static void ResetCounter()
        {
            counter = 0;
        }

        private UI_IdolCombinationWnd CurrWnd;
        private IdolApplyInfo CurrInfo;
        public void Show(IdolApplyInfo info, UI_IdolCombinationWnd wnd)
        {
            // The VIP node is always hidden; the badge is instead the icon attached below to the
            // name label.
            vipNode.SetActive(false);
            CurrWnd = wnd;
            // A null info leaves the labels, CurrInfo and visibility unchanged, although CurrWnd
            // has already been replaced.
            if (info != null)
            {
                CurrInfo = info;
                nameLbl.text = CurrInfo.name;
                // A sex of 0 picks the boy name color; any other value picks the girl color.
                nameLbl.color = CurrInfo.sex == 0 ? ClientData.ChatCommonDef.NameColor_Boy : ClientData.ChatCommonDef.NameColor_Girl;
                levelLbl.text = CurrInfo.idolLevel.ToString();
                musicFeelLbl.text = CurrInfo.feel.ToString();
                rythmLbl.text = CurrInfo.beat.ToString();
                skillLbl.text = CurrInfo.technique.ToString();
                bodyLbl.text = CurrInfo.shape.ToString();
                // The counter is read and then incremented, so the first row after ResetCounter
                // gets the counter-0 sprite.
                itemBgSpr.spriteName = counter % 2 == 0 ? " " : "list_bg_2";
                counter++;

                // A badge appears only for a positive VIP level that the player has not hidden;
                // the icon is created once and reused by later Show calls on this row.
                if (info.playerInfo.m_nVipLev > 0 && !info.playerInfo.m_bHideVIP)
                {
                    if (m_vipIcon == null)
                    {
                        m_vipIcon = UI_VIPIcon.AddNewVipIcon(info.playerInfo.m_nVipLev, nameLbl.cachedTransform, new Vector3(-32f, 0f, 0f), 0.8f, true);
                    }
                    else
                    {
                        m_vipIcon.SetVipLevel(info.playerInfo.m_nVipLev);
                    }                
                }
                else if (m_vipIcon != null)
                {
                    // An existing icon is given level 0 rather than destroyed, so it stays
                    // attached for a later Show.
                    m_vipIcon.SetVipLevel(0);
                }
                
                CachedGameObject.SetActive(true);
            }
        }
    }
}
