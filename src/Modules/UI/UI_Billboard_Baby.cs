/*
 * Name label that follows a 3D position and shows a name colored by sex, plus a second localized
 * owner label in baby view. Show stores the sex, and ResetName, ResetOwnerName and UsingBabyView
 * reuse it to pick the color, so Show should run before them. Every Show hides the owner label,
 * and it reappears only through UsingBabyView(true).
 */
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Billboard_Baby : MonoBehaviour
    {
        [SerializeField]
        private UILabel lbl_Name;

        [SerializeField]
        private UILabel lbl_OwnerName;

        private GameObject m_Obj;

        private UIFollow3DPosition followPos;

        private Sex_Type sexType;

        /// <summary>
        /// Caches the GameObject on first access so later calls skip base.gameObject.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = base.gameObject;
                }
                return this.m_Obj;
            }
        }

        /// <summary>
        /// Fetched lazily from this GameObject, and auto-scaling is switched on only at that first
        /// lookup.
        /// </summary>
        public UIFollow3DPosition FollowPos
        {
            get
            {
                if (this.followPos == null)
                {
                    this.followPos              = this.cachedGameObject.GetComponent<UIFollow3DPosition>();
                    this.followPos.isAutoScale = true;
                }
                return this.followPos;
            }
        }

        public void Show (string name , Sex_Type _sexType)
        {
            this.FollowPos.QuickUpdate();
            this.lbl_OwnerName.gameObject.SetActive(false);
            this.sexType        =   _sexType;
            // One color tag wraps the name for MT_MALE and another wraps it for every other sex
            // value.
            this.lbl_Name.text  = string.Format((this.sexType == Sex_Type.MT_MALE) ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]", name);
            this.cachedGameObject.SetActive(true);
        }

        public void ResetName(string name , string ownerName = "")
        {
            this.lbl_Name.text = string.Format((this.sexType == Sex_Type.MT_MALE) ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]", name);
            // The owner label is refreshed only while it is active, that is after
            // UsingBabyView(true); otherwise ownerName is ignored.
            if (this.lbl_OwnerName.gameObject.activeSelf)
            {
                // The owner's name is passed to the owner label here.
                this.ResetOwnerName(ownerName);
            }
        }

        public void ResetOwnerName(string name)
        {
            this.lbl_OwnerName.text = string.Format((this.sexType == Sex_Type.MT_MALE) ? Localization.Get("[3ba5ff]{0} 的[-]") : Localization.Get("[ff458b]{0} 的[-]"), name);
        }

        public void Hide()
        {
            this.cachedGameObject.SetActive(false);
        }

        public void UsingBabyView(bool isUsing ,string ownerName)
        {
            // Passing false hides the owner label and leaves its old text in place.
            this.lbl_OwnerName.gameObject.SetActive(isUsing);
            if (isUsing)
            {
                this.lbl_OwnerName.text = string.Format((this.sexType == Sex_Type.MT_MALE) ? Localization.Get("[3ba5ff]{0} 的[-]") : Localization.Get("[ff458b]{0} 的[-]"), ownerName);
            }
        }
    }
}
