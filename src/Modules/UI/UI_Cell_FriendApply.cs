/*
 * Shows one pending friend application as a list cell and forwards the player's choices to the
 * verify window that owns it. Show fills every widget from a FriendInfo, greys the cell out when
 * the applicant is offline, and places or resets a VIP icon. It then starts loading the frame
 * texture and head photo without waiting for them. Clicks on the add button, the delete button or
 * the cell itself pass the stored FriendInfo, or its RoleID, to UI_Society_Verify, so Show must
 * run before any click is handled. Hide drops both references and releases the loaded textures so
 * the cell can be reused.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_Cell_FriendApply : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UITexture m_TxFrame;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelLevel;
        [SerializeField]
        private UILabel m_LabelPos;
        [SerializeField]
        private UILabel m_OfflineTime;
        [SerializeField]
        private UISprite m_SpriteBG;
        [SerializeField]
        private UISprite m_SpritePos;
        [SerializeField]
        private GameObject m_BtnAdd;
        [SerializeField]
        private GameObject m_BtnDelete;
        [SerializeField]
        private UILabel m_LblDGName;
        private GameObject m_Obj;
        private UI_Society_Verify m_VerifyWnd;

        private FriendInfo m_FriendInfo;
        private ImageAssetItem frameAsset;
        //VIP图标
        private UI_VIPIcon vipIcon;
        
        /// <summary>
        /// Looks up gameObject on first access only and returns the stored reference after that.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Handlers are attached once per instance, but each one reads m_VerifyWnd and
        /// m_FriendInfo, which are set only by Show.
        /// </summary>
        void Awake()
        {
            UIEventListener.Get(m_BtnAdd).onClick = OnClickBtnAdd;
            UIEventListener.Get(m_BtnDelete).onClick = OnClickBtnRefuse;

            UIEventListener.Get(cachedGameObject).onClick = OnClickSelf;
        }

        /// <summary>
        /// 显示申请好友信息
        /// </summary>
        /// <param name="info"></param>
        public void Show(FriendInfo info,UI_Society_Verify verifyWnd)
        {
            m_VerifyWnd = verifyWnd;
            m_FriendInfo = info;
            // Name and level start in the applicant's sex colour; the offline branch replaces it
            // with grey (85,85,85), so offline applicants show grey text whatever their sex.
            Color color = FriendCommonDef.GetColorBySex(info.Sex);
            if (info.IsOnline)
            {
                m_SpriteBG.enabled = false;
                m_SpritePos.spriteName = "pos_1";
                m_OfflineTime.cachedGameObject.SetActive(false);
                m_LabelPos.color = Color.black;

                // Online applicants get untinted icon and frame; the offline branch tints both
                // black instead.
                m_TxIcon.color = Color.white;
                m_TxFrame.color = Color.white;
            }
            else
            {          
                m_SpriteBG.enabled = true;
                m_SpritePos.spriteName = "pos_2";
                color = new Color32(85,85,85,255);
                m_OfflineTime.cachedGameObject.SetActive(true);
                // LeftTime is cast to int before FriendCommonDef formats it into the offline-time
                // text.
                m_OfflineTime.text = FriendCommonDef.GetPlayerLeftTime((int)m_FriendInfo.LeftTime);
                m_LabelPos.color = color;

                m_TxIcon.color = Color.black;
                m_TxFrame.color = Color.black;
            }

            m_LabelName.text = info.Name;
            m_LabelName.color = color;
            m_LabelLevel.text = string.Format(Localization.Get("All_PlayerLevel"), info.Level.ToString());
            m_LabelLevel.color = color;
            m_LabelPos.text = info.CityName;
            //VIP
            if (info.VipLevel > 0 && !info.IsHideVIP)
            {
                // The VIP icon is created once and then reused: later calls only change its level,
                // and hiding it sets level 0 instead of destroying it.
                if (null == vipIcon)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(info.VipLevel, m_LabelName.cachedTransform, new Vector3(-30f, -3f, 0f), 0.7f, true);
                }
                else
                {
                    vipIcon.SetVipLevel(info.VipLevel);
                }

                // The name moves to x -125 when a VIP icon is shown, leaving space for it, and
                // returns to x -180 when there is none.
                m_LabelName.cachedTransform.localPosition = new Vector3(-125, 16, 0);
            }
            else
            {
                m_LabelName.cachedTransform.localPosition = new Vector3(-180, 16, 0);
                if (null != vipIcon)
                {
                    vipIcon.SetVipLevel(0);
                }
            }
            if (string.IsNullOrEmpty(info.DGName))
            {
                m_LblDGName.text = Localization.Get("All_NoGroup");
            }
            else
            {
                m_LblDGName.text = info.DGName;
            }

            // Clears the previous applicant's textures and destroys the old frame asset before new
            // loads start, so a reused cell never shows stale images.
            ClearTxIcon();

            //头像框;
            string framename = ItemCommonDef.GetPlayerFrameName(info.frameID);
            frameAsset = new ImageAssetItem("ItemIcon/", framename, true, false);
            frameAsset.Load(
                () =>
                {
                    // The frame texture is assigned only if nothing has been set since ClearTxIcon
                    // emptied it.
                    if (m_TxFrame.mainTexture == null)
                    {
                        m_TxFrame.mainTexture = frameAsset.TexObject;
                    }
                }
                );
            // The head photo is requested with the local player's server ID plus the applicant's
            // role ID and sex; the callback writes the texture whenever it arrives.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.RoleID, info.Sex,
                (_data) =>
                {
                    m_TxIcon.mainTexture = _data.texture;
                });
        }

        public void Hide()
        {
            m_FriendInfo = null;
            m_VerifyWnd = null;
            ClearTxIcon();
        }

        /// <summary>
        /// Destroys the frame asset if one is held and nulls it, then empties both textures; Show
        /// and Hide both use this step.
        /// </summary>
        private void ClearTxIcon()
        {
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
            m_TxFrame.mainTexture = null;
            m_TxIcon.mainTexture = null;
        }

        public void UpdateSelected()
        {
            
        }
        /// <summary>
        /// 添加好友
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnAdd(GameObject go)
        {
            m_VerifyWnd.CellClickAgreeApply(m_FriendInfo);
        }
        /// <summary>
        /// 拒绝好友请求
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnRefuse(GameObject go)
        {
            m_VerifyWnd.CellClickFriendRefuse(m_FriendInfo);
        }
        /// <summary>
        /// 选择查看
        /// </summary>
        /// <param name="go"></param>
        private void OnClickSelf(GameObject go)
        {
            m_VerifyWnd.CellClickSelected(m_FriendInfo.RoleID);
        }
    }
}
