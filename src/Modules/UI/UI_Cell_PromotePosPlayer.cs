/*
 * Selectable player entry for UI_MarryPromotePosCtrl. Show stores the role ID and owner, activates
 * the entry, and sets the name, colored by sex, plus a male or female sprite. A click passes the
 * role ID and this entry's transform to the owner's ChoosePlayer.
 */
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_PromotePosPlayer : MonoBehaviour
    {
        [SerializeField]
        UILabel lblName;

        [SerializeField]
        UISprite spSex;

        GameObject mObj;
        UI_MarryPromotePosCtrl wnd;
        uint roleID;
        public GameObject cachedGameObject
        {
            get
            {
                if (mObj == null)
                {
                    mObj = this.gameObject;
                }
                return mObj;
            }
        }

        void Awake()
        {
            // Registered in Awake, so the listener is in place before the first Show.
            UIEventListener.Get(cachedGameObject).onClick = OnClickChoose;
        }

        public void Show(RoomPlayerData playerData, UI_MarryPromotePosCtrl roomWnd)
        {
            // playerData must be non-null; a later click reports the role ID stored here.
            this.roleID = playerData.roleId;
            cachedGameObject.SetActive(true);
            wnd = roomWnd;
            this.lblName.text = playerData.roleName;
            this.lblName.color = playerData.sextype == Sex_Type.Boy ? MarryCommonDef.PosColor_Boy : MarryCommonDef.PosColor_Girl;
            this.spSex.spriteName = playerData.sextype == Sex_Type.Boy ? "new/male" : "new/female";
        }

        public void Hide()
        {
            this.cachedGameObject.SetActive(false);
        }

        void OnClickChoose(GameObject go)
        {
            this.wnd.ChoosePlayer(this.roleID, this.transform);
        }
    }
}
