/*
 * Shows one slot of the family panel: either an empty slot that offers to add a member, or a
 * filled slot with the member's name, remark, kinship value, sex, photo and frame. Every click and
 * drag goes to the owning window through the IFamily reference iFamilyWnd. The slot identifies
 * itself by pos, or by isCouple when adding; both are set from outside. Show stores the member in
 * familyMember, which UpdateRemarks and UpdateKinship later read to refresh labels without a full
 * redraw.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FamilyMember : MonoBehaviour
    {
        /// <summary>
        /// Marks the partner slot; it changes the empty-slot caption, the remark text and the
        /// AddMember request.
        /// </summary>
        public bool isCouple;
        /// <summary>
        /// Slot index passed to the window by the remark, kinship and icon handlers.
        /// </summary>
        public byte pos;

        [SerializeField]
        public UITexture            txIcon;
        [SerializeField]
        public UITexture            txFrame;
        [SerializeField]
        private UISprite            spSex;
        [SerializeField]
        private UILabel             lblName;
        [SerializeField]
        private UILabel             lblRemarks;
        [SerializeField]
        private UILabel             lblKinship;
        [SerializeField]
        private GameObject          btnAddKinship;
        [SerializeField]
        private GameObject          btnEditRemarks;
        [SerializeField]
        private GameObject          noMemberObj;
        [SerializeField]
        private GameObject          memberObj;

        private ImageAssetItem      iconAsset;

        [HideInInspector]
        public ClientFamilyMember   familyMember;
        public IFamily              iFamilyWnd;

        private void Awake()
        {
            UIEventListener.Get(noMemberObj).onClick = OnClickAddMember;
            UIEventListener.Get(btnEditRemarks).onClick = OnClickEditRemarks;
            UIEventListener.Get(btnAddKinship).onClick = OnClickAddKinship;
            // Click and drag listeners sit on the same photo object, so the window receives both
            // taps and drags from it.
            UIEventListener.Get(txIcon.cachedGameObject).onClick = OnClickMemberIcon;
            UIEventListener.Get(txIcon.cachedGameObject).onDragStart = OnDragStartIcon;
            UIEventListener.Get(txIcon.cachedGameObject).onDragEnd = OnDragEndIcon;
            UIEventListener.Get(txIcon.cachedGameObject).onDrag = OnDragIcon;
        }

        public void Show(bool isSelf, ClientFamilyMember member, bool ishide = false)
        {
            if(!gameObject.activeSelf)
                gameObject.SetActive(true);
            familyMember = member;
            // A null member or ishide both show the empty slot. When isSelf is false the whole
            // slot is hidden, so empty slots appear only in one's own view.
            if (member == null || ishide)
            {
                noMemberObj.SetActive(true);
                memberObj.SetActive(false);
                if(isCouple)
                    lblRemarks.text = Localization.Get("情侣 | 伴侣");
                else
                    lblRemarks.text = Localization.Get("家属");
                if (!isSelf)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                noMemberObj.SetActive(false);
                memberObj.SetActive(true);
                lblName.text = member.playerInfo.m_strName;
                UpdateRemarks();
                lblKinship.text = member.kinshipValue.ToString();
                // m_nSex 0 uses the first sprite and any other value the second; the same number
                // is cast to Sex_Type for the photo request.
                spSex.spriteName = (member.playerInfo.m_nSex == 0)  ? "family/sex_0" : "family/sex_1";
                PhotoLoadHelp.instance.LoadPhotoHeadItem(
                        CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                        member.playerInfo.m_nRoleID,
                        (ClientData.Sex_Type)member.playerInfo.m_nSex,
                        delegate(PhotoItem _data)
                        {
                            txIcon.mainTexture = _data.texture;
                        });
                // The previous frame asset is released before a new one is requested, so repeated
                // Show calls keep at most one loaded frame per slot.
                CleanImageAsset();
                string strIconName = ItemCommonDef.GetPlayerFrameName(member.playerInfo.m_nHeadFrame);
                iconAsset = new ImageAssetItem("ItemIcon/", strIconName, true);
                iconAsset.Load(delegate
                {
                    txFrame.mainTexture = iconAsset.TexObject;
                });
                // Remarks are editable only in one's own view and only for non-partner members.
                // For other viewers, the parent of the kinship button is hidden.
                btnEditRemarks.SetActive(isSelf && !member.isCouple);
                btnAddKinship.transform.parent.gameObject.SetActive(isSelf);
            }
        }

        private void CleanImageAsset()
        {
            if (null != iconAsset)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txFrame.mainTexture = null;
            }
        }

        private void OnDestroy()
        {
            CleanImageAsset();
        }

        public void UpdateRemarks()
        {
            if (familyMember != null)
            {
                string strRemark = null;
                if (isCouple)
                {
                    // A partner's remark is not stored text; it is chosen from the window's
                    // married state.
                    strRemark = iFamilyWnd.IsMarried() ? Localization.Get("伴侣") : Localization.Get("情侣");
                }
                else
                {
                    // A null or empty remark falls back to the default label.
                    strRemark = string.IsNullOrEmpty(familyMember.remarks) ? Localization.Get("家属") : familyMember.remarks;
                }
                lblRemarks.text = strRemark;
            }
        }

        public void UpdateKinship(uint roleID)
        {
            // Only the slot holding roleID updates, so the window can call this on every slot. The
            // shown number comes from familyMember, so that object must already carry the new
            // value.
            if (familyMember != null && roleID == familyMember.roleID)
            {
                lblKinship.text = familyMember.kinshipValue.ToString();
            }
        }

        private void OnClickAddMember(GameObject obj)
        {
            if (iFamilyWnd != null)
            {
                iFamilyWnd.AddMember(isCouple);
            }
        }

        private void OnClickEditRemarks(GameObject obj)
        {
            if (iFamilyWnd != null)
            {
                iFamilyWnd.EditRemarks(pos);
            }
        }

        private void OnClickAddKinship(GameObject obj)
        {
            if (iFamilyWnd != null)
            {
                iFamilyWnd.SendPresend(pos);
            }
        }

        private void OnClickMemberIcon(GameObject obj)
        {
            if (iFamilyWnd != null)
            {
                iFamilyWnd.ClickMember(pos);
            }
        }

        /// <summary>
        /// Unlike the click handlers, the drag handlers use iFamilyWnd without a null check, so it
        /// must be set before a drag can start.
        /// </summary>
        private void OnDragStartIcon(GameObject go)
        {
            iFamilyWnd.OnStartDragMemberIcon(this);
        }

        private void OnDragEndIcon(GameObject go)
        {
            iFamilyWnd.OnEndDragMemberIcon(this);
        }

        private void OnDragIcon(GameObject go, Vector2 delta)
        {
            iFamilyWnd.OnDragMemberIcon(this, delta);
        }
    }
}
