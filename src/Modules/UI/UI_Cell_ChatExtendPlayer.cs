/*
 * Fills one list cell with a friend's entry in the chat extension: a gender icon, a name coloured
 * by online state and sex, a city with its pin, a VIP badge, and a frame and portrait texture that
 * load asynchronously. OnShow binds a FriendInfo and the owning UI_ChatExtend, and the portrait
 * click handler relies on both, so OnShow is expected to run before any click. The cell owns its
 * frame asset and releases it both when it is rebound and when it is destroyed.
 */
using UnityEngine;
using ClientData;
using Common;

namespace Modules.UI
{
    public class UI_Cell_ChatExtendPlayer : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UITexture m_TxFrame;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelPos;
        [SerializeField] private UISprite m_spritePos;
        [SerializeField] private UISprite m_SpriteBG;
        [SerializeField] private GameObject m_PortraitRoot;
        [SerializeField] private UISprite m_SpriteSexIcon;
        [SerializeField] private UISprite m_Bg;      //  气泡背景
        private Sex_Type _Sex;
        private GameObject m_Obj;

        /// <summary>
        /// The gameObject lookup is cached in m_Obj on first access and reused on later calls.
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

        private UI_VIPIcon vipIcon;
        private FriendInfo friendInfo;
        private UI_ChatExtend chatExtend;
        private ImageAssetItem frameAsset;

        void Awake()
        {
            // Registered in Awake so the portrait click handler is attached before the first
            // OnShow; assigning onClick replaces any earlier handler on that object.
            UIEventListener.Get(m_PortraitRoot).onClick = OnClickBtnPortrait;
        }

        /// <summary>
        /// 显示性别
        /// </summary>
        /// <param name="sex"></param>
        void ShowSex(Sex_Type sex)
        {
            if (null != m_SpriteSexIcon)
            {
                // Any value other than Sex_Man gets the girl icon.
                if (Sex_Type.Sex_Man == sex)
                {
                    m_SpriteSexIcon.spriteName = "chat_bubble2/gender_boy";
                }
                else
                {
                    m_SpriteSexIcon.spriteName = "chat_bubble2/gender_girl";
                }
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="info"></param>
        /// <param name="chatExtend"></param>
        public void OnShow(FriendInfo info, UI_ChatExtend chatExtend)
        {
            this.friendInfo = info;
            this.chatExtend = chatExtend;
            
            _Sex = friendInfo.Sex;
            //性别
            ShowSex(_Sex);
            Color _NameColor;
            //名字颜色与性别关联
            if (info.IsOnline)
            {
                _NameColor = FriendCommonDef.GetColorBySex(info.Sex);
                if (Sex_Type.Sex_Man == info.Sex)
                {
                    m_SpriteBG.spriteName = "friend_bg2";
                }
                else
                {
                    m_SpriteBG.spriteName = "friend_bg1";
                }
            }
            else
            {
                m_SpriteBG.spriteName = "friend_bg4";
                _NameColor = new Color(0x90 / 255f, 0x90 / 255f, 0x90 / 255f);
            }
            //名字
            m_LabelName.text = info.Name;
            m_LabelName.color = _NameColor;
            //位置
            m_LabelPos.text = info.CityName;
            // The pin sprite is shown only when CityName differs from the empty string.
            if (info.CityName != "")
            {
                m_spritePos.gameObject.SetActive(true);
            }
            else
            {
                m_spritePos.gameObject.SetActive(false);
            }

            //VIP等级
            if (!info.IsHideVIP)
            {
                // The badge is created once per cell and reused on later rebinds; when VIP is
                // hidden it is deactivated rather than destroyed.
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon();
                }
                vipIcon.gameObject.SetActive(true);

                // Levels of 10 and above are placed at x -98.5 instead of -95, both at scale 0.7.
                if (info.VipLevel > 9)
                {
                    vipIcon.Init(info.VipLevel, base.transform, new Vector3(-98.5f, -30f), 0.7f);
                }
                else
                {
                    vipIcon.Init(info.VipLevel, base.transform, new Vector3(-95f, -30f), 0.7f);
                }
            }
            else if (vipIcon != null)
            {
                vipIcon.gameObject.SetActive(false);
            }

            // Blanks both textures and drops the previous frame asset first, so a reused cell does
            // not keep showing the last friend's images while the new ones load.
            ClearIcon();
            string frameName = ItemCommonDef.GetPlayerFrameName(info.frameID);
            frameAsset = new ImageAssetItem("ItemIcon/", frameName);
            frameAsset.Load(() =>
            {
                // The frame is written only while it is still blank, as ClearIcon left it.
                if (m_TxFrame.mainTexture == null)
                {
                    m_TxFrame.mainTexture = frameAsset.TexObject;
                }

            });
            // The portrait callback only applies while the cell is still bound to the same friend.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID, info.RoleID, info.Sex, (data) =>
            {
                if (this.friendInfo != info)
                {
                    return;
                }
                m_TxIcon.mainTexture = data.texture;
            });
            // Makes sure the cell is visible once it is bound.
            cachedGameObject.SetActive(true);
        }

        private void OnClickBtnPortrait(GameObject go)
        {
            m_Bg.spriteName = "chat_bubble2/chat_player_bg";
            // Passes the portrait's world position so the owner can place the extend panel
            // relative to the clicked cell.
            chatExtend.CellClickOpenExtendPanel(friendInfo, m_TxIcon.cachedTransform.position);
        }

        private void OnDestroy()
        {
            // Drops the bound friend and owner and releases the frame asset when the cell is
            // destroyed.
            this.friendInfo = null;
            this.chatExtend = null;
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }
        
        private void ClearIcon()
        {
            m_TxIcon.mainTexture = null;
            m_TxFrame.mainTexture = null;
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }
    }
}
