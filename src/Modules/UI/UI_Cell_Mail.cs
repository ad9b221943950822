/*
 * Drives one row of the mail list: the envelope state, the title, the sender, a content preview,
 * the time, and the sender's avatar with an optional VIP badge. A SenderID of 0 marks a system
 * mail, which gets the system backgrounds and arrow, a default role icon and no badge. Selection
 * lives in the owning UI_Society_Mail, and UpdateSelected switches the background to its unfolded
 * variant and shows the arrow for the selected mail. Clicks report the mail ID, the row index and
 * the transform back to the window, which can block them through isCanClickMailItem.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_Mail : MonoBehaviour
    {
        static float unfoldDuration = 0.15f;
        /// <summary>
        /// Envelope sprite names. Read mail shows the read envelope. Unread mail shows one of two
        /// envelopes, depending on whether it carries items.
        /// </summary>
        static string unread_NoGoods_Name = "mail/envelop_unread";
        static string unread_HasGoods_Name = "mail/envelop_unread_goods";
        static string readed_Name         = "mail/envelop_read";
        static string common_Bg_Name      = "common_mail_bg";
        static string system_Bg_Name      = "system_mail_bg";
        /// <summary>
        /// Unfolded backgrounds and arrows, used while this mail is selected, in a system and a
        /// player variant.
        /// </summary>
        static string common_Bg_Unfold    ="mail/top_unfold_common";
        static string system_Bg_Unfold    = "mail/top_unfold_system";
        static string system_Arrow = "mail/arrow_system";
        static string common_Arrow = "mail/arrow_common";
        [SerializeField]
        UISprite m_SpriteBG;

        [SerializeField]
        UISprite m_SpriteRead;

        [SerializeField]
        UITexture m_TxIcon;

        [SerializeField]
        UILabel m_LabelTitle;

        [SerializeField]
        UILabel m_LabelSenderName;

        [SerializeField]
        UILabel m_LabelContent;

        [SerializeField]
        UILabel m_LabelSenderTime;

        [SerializeField]
        UISprite m_SprArrow;

        UI_VIPIcon m_vipIcon;

        GameObject m_Obj;

        /// <summary>
        /// Backing field for CachedTransform.
        /// </summary>
        Transform trans;

        ClientMailData m_MailData;

        UI_Society_Mail m_MailWnd;

        /// <summary>
        /// Icon asset for system mail only. Player avatars come from PhotoLoadHelp and are not held
        /// here.
        /// </summary>
        Common.ImageAssetItem m_IconElem;
        /// <summary>
        /// Row position passed to the window on click.
        /// </summary>
        int currIndex;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) m_Obj = this.gameObject;

                return m_Obj;
            }
        }
        public Transform CachedTransform
        {
            get
            {
                if (null == trans) trans = transform;

                return trans;
            }
        }

        /// <summary>
        /// Moves the row vertically by a relative amount. For example, y = 100 with offsetY = -40
        /// gives y = 60. x and z stay unchanged.
        /// </summary>
        public void UpdatePosY(float offsetY)
        {
            if (null != CachedTransform)
            {
                CachedTransform.localPosition = new Vector3(
                    CachedTransform.localPosition.x,
                    CachedTransform.localPosition.y + offsetY,
                    CachedTransform.localPosition.z);
            }
        }

        void Start()
        {
            // The click handler is registered in Start, so it uses the window bound by a Show call
            // made before the first frame.
            UIEventListener.Get(cachedGameObject).onClick = OnClickShowInfo;
        }

        public void Show(ClientMailData mailData,int index,UI_Society_Mail wnd)
        {
            m_MailData = mailData;
            this.currIndex = index;
            m_MailWnd = wnd;

            //更新读取状态
            if (mailData.IsRead == true)
                m_SpriteRead.spriteName = readed_Name;
            else if (mailData.HasItem == true)
                m_SpriteRead.spriteName = unread_HasGoods_Name;
            else
                m_SpriteRead.spriteName = unread_NoGoods_Name;

            // Resizes the sprite to the chosen envelope's native size, because the three envelopes
            // may differ.
            m_SpriteRead.MakePixelPerfect();
            

            //更新标题
            m_LabelTitle.text = mailData.Title;

            //更新发件人姓名
            m_LabelSenderName.text = mailData.SenderName;

            //更新发送时间
            m_LabelSenderTime.text = mailData.StrSendTime;

            //更新内容
            if (mailData.Content.Length > 15)
            {
                // The preview keeps at most 15 characters. A 20-character body shows its first 15
                // followed by " . . .". A body of exactly 15 is shown whole.
                m_LabelContent.text = mailData.Content.Substring(0, 15) + " . . .";
            }
            else
            {
                m_LabelContent.text = mailData.Content;
            }

            if (mailData.SenderID == 0)
            {
                m_SpriteBG.spriteName = system_Bg_Name;
                if (m_vipIcon != null)
                    m_vipIcon.gameObject.SetActive(false);
            }
            else
            {
                // The badge is created once and reused. A system mail shown in a recycled cell
                // hides it, and a player mail shows it again.
                if (m_vipIcon == null)
                {
                    m_vipIcon = UI_VIPIcon.AddNewVipIcon(mailData.VipLevel, m_LabelSenderName.cachedTransform, new Vector3(-(95), -4, 0), 0.6f, true);
                }
                else
                {
                    m_vipIcon.SetVipLevel(mailData.VipLevel);
                    m_vipIcon.gameObject.SetActive(true);
                }
                m_SpriteBG.spriteName = common_Bg_Name;
            }

            // The cell shows itself because Hide deactivates it.
            this.cachedGameObject.SetActive(true);

            // Called after the data and window are bound. It replaces the background set above
            // with the unfolded one if this mail is selected.
            this.UpdateSelected();

            ClearTxIcon();

            //更新头像
            if (mailData.SenderID == 0)
            {
                // System mail uses a default role icon chosen from the sender ID and sex. The
                // callback assigns the texture of whatever m_IconElem holds when it runs.
                m_IconElem = new Common.ImageAssetItem("RoleIcon/", CommonFunc.GetDefaultRoleIconName(mailData.SenderID, mailData.SenderSexType), false, false);
                m_IconElem.Load(() =>
                {
                    m_TxIcon.mainTexture = m_IconElem.TexObject;
                });
            }
            else
            {
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, m_MailData.SenderID, m_MailData.SenderSexType, (PhotoItem _data) =>
                {
                    // A late photo is dropped once the cell shows another sender's mail.
                    if (m_MailData == null || m_MailData.SenderID != mailData.SenderID)
                        return;
                    m_TxIcon.mainTexture = _data.texture;
                });
            }
        }

        /// <summary>
        /// Clears the bindings first so a late avatar callback finds no mail and drops its photo.
        /// </summary>
        public void Hide()
        {
            m_MailData = null;
            m_MailWnd = null;

            this.cachedGameObject.SetActive(false);
            ClearTxIcon();

            // A player avatar is not owned by m_IconElem, so ClearTxIcon leaves it in place. It is
            // cleared separately here.
            if(m_TxIcon.mainTexture!=null)
                m_TxIcon.mainTexture = null;
        }

        /// <summary>
        /// Clears the texture only when an icon asset was held. A player avatar is left alone.
        /// </summary>
        void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;

                m_TxIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Forwards the checkbox state to the window, keyed by this mail's ID, while a window is
        /// bound.
        /// </summary>
        void OnCheckBoxChange(UICheckBox checkBox)
        {
            if (m_MailWnd != null)
                m_MailWnd.SetCellCheckBox(m_MailData.MailID, checkBox.value);
        }


        /// <summary>
        /// Returns early while the cell is hidden. Otherwise it sets the background from the
        /// window's IsSelected.
        /// </summary>
        public void SetCheckBox()
        {
            if (cachedGameObject.activeSelf == false)
                return;
            if (m_MailWnd.IsSelected(m_MailData.MailID))
            {
                if (m_MailData.SenderID == 0)
                {
                    m_SpriteBG.spriteName = system_Bg_Unfold;
                }
                else
                {
                    m_SpriteBG.spriteName = common_Bg_Unfold;
                }

                

            }
            else
            {
                if (m_MailData.MailID == 0)
                {
                    m_SpriteBG.spriteName = system_Bg_Name;
                }
                else
                {
                    m_SpriteBG.spriteName = common_Bg_Name;

                    
                }
                
            }
        }

        /// <summary>
        /// Chooses the background and arrow from the window's selection. The selected mail gets the
        /// unfolded background and a visible arrow, each matching system or player mail. Other rows
        /// get the normal background and no arrow.
        /// </summary>
        public void UpdateSelected()
        {
            if (m_MailWnd != null && m_MailData != null)
            {
                if (m_MailWnd.CheckIsSelected(m_MailData.MailID))
                {
                    if (m_MailData.SenderID == 0)
                    {
                        m_SprArrow.spriteName = system_Arrow;
                        m_SpriteBG.spriteName = system_Bg_Unfold;
                    }
                    else
                    {
                        m_SprArrow.spriteName = common_Arrow;
                        m_SpriteBG.spriteName = common_Bg_Unfold;
                    }
                    m_SprArrow.cachedGameObject.SetActive(true);
                }                   
                else
                {
                    if (m_MailData.SenderID == 0)
                    {
                        m_SpriteBG.spriteName = system_Bg_Name;
                    }
                    else
                    {
                        m_SpriteBG.spriteName = common_Bg_Name;
                    }
                    m_SprArrow.cachedGameObject.SetActive(false);
                }                 
            }
                
        }

        void OnClickShowInfo(GameObject go)
        {
            // The clicked ID is recorded before the click gate is checked, so it is updated even
            // when the window refuses the click.
            m_MailWnd.clickMailID = m_MailData.MailID;
            if (m_MailWnd != null)
            {
                if (!m_MailWnd.isCanClickMailItem)
                {
                    return;
                }  
                m_MailWnd.CellClickSelected(m_MailData.MailID, currIndex, CachedTransform);
            }
        }
    }
}
