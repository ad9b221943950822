/*
 * Seat cell in the marriage room for one of positions 0–3. Positions 0 and 1 are the couple's
 * seats and 2 and 3 are attendant seats. Show records the position and the owning UI_MarryRoomWnd,
 * then toggles the info, add-seat and label objects by seat kind and occupancy. For an occupied
 * seat it fills the name, colors, sex sprite, frame and head photo. Clicks go to the window: the
 * add button sends the position and the icon sends the stored role ID.
 */
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_MarryPlayerList : MonoBehaviour
    {
        [SerializeField]
        GameObject iconObj;
        [SerializeField]
        UITexture txIcon;
        [SerializeField]
        UITexture txframe;
        [SerializeField]
        UISprite spSex;
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblPosition;

        [SerializeField]
        GameObject btnAddPos;
        [SerializeField]
        GameObject infoObj;
        [SerializeField]
        GameObject addPosObj;

        GameObject mObj;
        UI_MarryRoomWnd wnd;
        int pos = 0;
        /// <summary>
        /// Set only when Show receives a player; OnClickIcon sends this value to the window.
        /// </summary>
        uint roleID;

        Common.ImageAssetItem frameAsset;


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
            // btnAddPos is optional, so cells without an add-seat button skip that listener.
            if (btnAddPos != null)
            {
                UIEventListener.Get(btnAddPos).onClick = OnClickBtnAddPos;
            }
            UIEventListener.Get(iconObj).onClick = OnClickIcon;
        }



        public void Show(int pos, RoomPlayerData playerData, UI_MarryRoomWnd roomWnd)
        {
            wnd = roomWnd;
            this.pos = pos;

            // Couple seats pick the position label by sex and hide the info block when empty; they
            // never touch addPosObj.
            if (pos == 0 || pos == 1)
            {
                if (playerData == null)
                {
                    infoObj.SetActive(false);
                }
                else
                {
                    infoObj.SetActive(true);
                    if (playerData.sextype == Sex_Type.Boy)
                    {
                        lblPosition.text = Localization.Get("新郎");
                    }
                    else
                    {
                        lblPosition.text = Localization.Get("新娘");
                    }

                }
            }
            else if (pos == 2 || pos == 3)
            {
                // Empty attendant seats hide the label and info block and show the add-seat prompt
                // instead. Occupied ones reverse that and color the label by sex.
                if (playerData == null)
                {
                    lblPosition.gameObject.SetActive(false);
                    infoObj.SetActive(false);
                    addPosObj.SetActive(true);
                }
                else
                {
                    lblPosition.gameObject.SetActive(true);
                    infoObj.SetActive(true);
                    addPosObj.SetActive(false);
                    if (playerData.sextype == Sex_Type.Boy)
                    {
                        lblPosition.text = Localization.Get("伴郎");
                        lblPosition.color = MarryCommonDef.PosColor_Boy;
                    }
                    else
                    {
                        lblPosition.text = Localization.Get("伴娘");
                        lblPosition.color = MarryCommonDef.PosColor_Girl;
                    }
                }
            }
            if (playerData != null)
            {
                roleID = playerData.roleId;
                lblName.text = playerData.roleName;
                lblName.color = playerData.sextype == Sex_Type.Boy ? MarryCommonDef.NameColor_Boy : MarryCommonDef.NameColor_Girl;
                spSex.spriteName = playerData.sextype == Sex_Type.Boy ? "new/male" : "new/female";

                // Destroys the previous frame asset before creating a new one, since cells are
                // refreshed with other players.
                ClearIcon();
                string strframe = ItemCommonDef.GetPlayerFrameName(playerData.FrameID);
                frameAsset = new Common.ImageAssetItem("ItemIcon/", strframe);
                frameAsset.Load(() =>
                {
                    // The frame is assigned only if no texture has been set since ClearIcon
                    // emptied it.
                    if (txframe.mainTexture == null)
                    {
                        txframe.mainTexture = frameAsset.TexObject;
                    }
                   
                });
                Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID, playerData.roleId, playerData.sextype,
                (Common.PhotoItem _data) =>
                {
                        txIcon.mainTexture = _data.texture;
                });
            }
            // Activated for every position, empty or not, so empty seats still show their
            // placeholder state.
            cachedGameObject.SetActive(true);
        }
  

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            // Drops only the head photo. The frame asset stays loaded until the next Show of an
            // occupied seat or OnDestroy releases it.
            if (txIcon.mainTexture != null)
            {
                txIcon.mainTexture = null;
            }
        }

        void OnClickBtnAddPos(GameObject go)
        {
            wnd.ClickAddPos(pos);
        }
        void OnClickIcon(GameObject go)
        {
            wnd.ClickPlayerIcon(roleID);
        }


        void ClearIcon()
        {
            txIcon.mainTexture = null;
            txframe.mainTexture = null;

            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }


        void OnDestroy()
        {
            ClearIcon();
        }
    }
}
