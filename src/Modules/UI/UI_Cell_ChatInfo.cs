/*
 * Renders one chat message as a row in the chat list. The chat window calls Init with a ChatInfo.
 * Init fills in the channel label, the sender identity (name, VIP icon, sex, title, portrait,
 * frame) and the message text. ChatCommonDef turns the raw text into printable text plus the
 * positions of symbols and stickers. SetContentPos then chooses the bubble background and its
 * decorative frames from the bubble config. Symbols, stickers and bubble effects are borrowed from
 * the UI_ChatWnd pools and tracked in lists, so HideUI can return them and clear the message and
 * window references. A cell is expected to go through Init, stay shown, then go through HideUI
 * before it is reused. The click handlers depend on the state Init leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityGMClient.Network.Utility;
using static Common.AppInterface;
using Common;
using UnityGMClient;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// Component on a chat row prefab whose serialized fields are wired in the inspector.
    /// m_ChatCellType is fixed per prefab and chooses between the Self and Other layout positions.
    /// </summary>
    public class UI_Cell_ChatInfo : MonoBehaviour
    {
        /// <summary>
        /// Members start at 1, so a serialized value of 0 matches none of them and falls through
        /// every Self, Other and System check.
        /// </summary>
        public enum eChatCellType : byte // 原计划3种，目前暂定System和非System区分
        {
            Self = 1, // 自己、Idol、资深舞团、队长、Admin、GM
            Other,
            System, // 除了Idol其他系统发言
        }

        #region 序列化字段及控件属性
        [SerializeField]
        private UITexture m_TxPortrait;
        [SerializeField]
        private UITexture m_TxFrame;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private UILabel m_LabelChannel;
        [SerializeField]
        private UISprite m_SpriteContentBG;
        /// <summary>
        /// Decorative bubble frames, indexed by bubble type minus one. SetContentPos turns on only
        /// the element whose index + 1 equals the config's f_BubbleType and hides all others.
        /// </summary>
        [SerializeField]
        private UISprite[] m_SpriteContentFrame;
        [SerializeField]
        private UISprite m_SpriteChannelBG;
        [SerializeField]
        private UISprite m_SpritePortraitBG;
        [SerializeField]
        private eChatCellType m_ChatCellType;
        /// <summary>
        /// Clicking it opens the sender's player board through OnClickBtnInfo.
        /// </summary>
        [SerializeField]
        private GameObject m_BtnInfo;
        [SerializeField]
        private GameObject m_BtnContentInfo;
        /// <summary>
        /// Shown only for group-recruit and master horn messages; positioned next to the label at
        /// the end of Init.
        /// </summary>
        [SerializeField]
        GameObject m_BtnApplyJoinDanceGroup;
        [SerializeField]
        private UILabel m_LabelTime;
        [SerializeField]
        private GameObject m_NodeTitle;
        [SerializeField]
        private UILabel m_TitleName;
        [SerializeField]
        private UISprite m_TitleSprite;
        [SerializeField]
        private GameObject m_NodeVip;
        [SerializeField]
        private UISprite m_PlayerSex;
        /// <summary>
        /// Anchors for bubble effect instances. Anchors named "RightTop" or "LeftBottom" get the
        /// instance mirrored.
        /// </summary>
        [SerializeField]
        private UIWidget[] m_EffectPos;
        [SerializeField]
        private GameObject m_BtnShareCloth;

        /// <summary>
        /// Stores the reference on first read so later reads reuse it; cachedTransform below works
        /// the same way.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                    m_Obj = this.gameObject;
                return m_Obj;
            }
        }

        public Transform cachedTransform
        {
            get
            {
                if (m_Tf == null)
                    m_Tf = this.transform;
                return m_Tf;
            }
        }
        /// <summary>
        /// 聊天cell类型
        /// </summary>
        public eChatCellType ChatCellType
        {
            get { return m_ChatCellType; }
        }

        /// <summary>
        /// 包围盒
        /// </summary>
        public Bounds ObjBounds
        {
            get { return m_bounds; }
        }

        /// <summary>
        /// Only meaningful after Init has set the message text and width. Before that it returns
        /// the prefab's label height.
        /// </summary>
        public float LabelContentHeight
        {
            get { return m_LabelContent.height; }
        }
        #endregion

        #region 私有变量
        private Bounds m_bounds;
        //列表中的图文数据
        private List<UI_Cell_ChatSymbol> m_ListSymbol = new List<UI_Cell_ChatSymbol>();
        /// <summary>
        /// Stickers borrowed from the window pool during Init. HideUI hides them and returns them.
        /// </summary>
        private List<UI_Cell_ChatSticker> m_ListSticker = new List<UI_Cell_ChatSticker>();
        /// <summary>
        /// Effect instances taken from the window's effect pool when an Effect-type bubble loads.
        /// They are returned in HideUI.
        /// </summary>
        private List<GameObject> m_ListEffect = new List<GameObject>();
        private GameObject m_Obj;
        private Transform m_Tf;
        /// <summary>
        /// Set by Init and cleared by HideUI. The click handlers read it, so they rely on the cell
        /// being initialised.
        /// </summary>
        private ChatInfo m_ChatInfo;
        private UI_ChatWnd m_ChatWnd;
        /// <summary>
        /// Role whose portrait is loaded and whose player board opens on click. It stays 0 for
        /// System cells, which makes OnClickBtnInfo return early.
        /// </summary>
        private uint m_OwnRoleID;
        /// <summary>
        /// 最大リ
        /// </summary>
        const float MAX_POS = -355f;
        /// <summary>
        /// 聊天内容最大宽度
        /// </summary>
        const float MAX_CONTENT_SIZE = 272f;
        /// <summary>
        /// 聊天内容宽度
        /// </summary>
        const int CONTENT_WITH_SIZE = 370;
        /// <summary>
        /// 气泡偏移量
        /// </summary>
        const int BUBBLE_OFFSET = 130;
        /// <summary>
        /// 气泡框1偏移量
        /// </summary>
        const int BUBBLE_FRAME1_OFFSET = -80;
        /// <summary>
        /// 气泡框2偏移量
        /// </summary>
        const int BUBBLE_FRAME2_OFFSET = -80;
        /// <summary>
        /// 气泡最小宽度
        /// </summary>
        const int BUBBLE_MINSIZE = 100;
        /// <summary>
        /// 入团按钮偏移量自由X
        /// </summary>
        const int JOINGROUP_OFFSET_SELFX = 30;
        /// <summary>
        /// 入团按钮偏移量他人X
        /// </summary>
        const int JOINGROUP_OFFSET_OTHERX = 35;
        /// <summary>
        /// 入团按钮偏移量Y
        /// </summary>
        const int JOINGROUP_OFFSET_Y = -10;
        /// <summary>
        /// 聊天内容起始偏移量
        /// </summary>
        const int CONTENT_ORIGIN_POS = -55;
        /// <summary>
        /// 系统消息起始偏移量
        /// </summary>
        const int CONTENT_SYSTEM_ORIGIN_POS = -17;

        /// <summary>
        /// Channel used for display only. Senderless messages from channels other than System,
        /// Admin, DanceGroup and Idol become System here, while m_ChatInfo.Channel keeps the
        /// original value. It drives the channel name and the channel and content background
        /// sprites.
        /// </summary>
        eChatChannel channel;

        /// <summary>
        /// Only ever cleared (in HideUI).
        /// </summary>
        UI_Chat_VoiceMsgBtnCtrl voiceMsgCtrl;// 语音聊天控制  

        /// <summary>
        /// Padding placed in front of group-recruit and master horn text, so the text does not sit
        /// under the join button, which is positioned relative to the label origin.
        /// </summary>
        static string StrJoinGroupSpace = "　  　　";   //特殊的空格，需要跟策划配置表一致。
        #endregion
        /// <summary>
        /// Added to the name label at most once and then reused for every message.
        /// </summary>
        UI_ChatInfoNameEffect nameEffect;

        /// <summary>
        /// Created only for Effect-type bubbles; destroyed in HideUI after its pooled instances are
        /// returned.
        /// </summary>
        EffectAssetItem effect;
        /// <summary>
        /// Created on the first non-System Init and reused for the life of the cell.
        /// </summary>
        UI_VIPIcon vipIcon;

        /// <summary>
        /// Replaced on every non-System Init. ClearTxIcon destroys the previous one before the new
        /// load starts.
        /// </summary>
        ImageAssetItem frameAsset;//相框资源

        /// <summary>
        /// Asset and instance of an effect-type title, released together by ClearEffectTitle.
        /// </summary>
        ModelAssetItem modelAssetItem;//称号里面的特效资源
        GameObject effectTitleObj;    //称号里面的特效物体
        /// <summary>
        /// Copied from the message and passed to the clothes preview window as the model to dress.
        /// </summary>
        byte m_modelID;//身体模型ID

        /// <summary>
        /// Holds the message's own list (not a copy); OnClickShareCloth filters it when clicked.
        /// </summary>
        List<ClientItemData> m_shareClothes = new List<ClientItemData>();
        /// <summary>
        /// Set in Init from whether the message has shared clothes. While false, OnClickShareCloth
        /// does nothing.
        /// </summary>
        bool m_IsShareContent = true;
        #region 功能代码
        /// <summary>
        /// Each listener is wired only if its object exists in this prefab variant. Assigning
        /// onClick replaces any earlier delegate instead of adding to it.
        /// </summary>
        void Awake()
        {
            if (m_BtnInfo != null)
            {
                UIEventListener.Get(m_BtnInfo).onClick = OnClickBtnInfo;
            }
            if (m_BtnContentInfo != null)
            {
                UIEventListener.Get(m_BtnContentInfo).onClick = OnClickBtnContentInfo;
            }
            if (null != m_BtnApplyJoinDanceGroup)
            {
                UIEventListener.Get(m_BtnApplyJoinDanceGroup).onClick = OnClickApplyJoinDanceGroup;
            }
            if (m_BtnShareCloth != null)
            {
                UIEventListener.Get(m_BtnShareCloth).onClick = OnClickShareCloth;
            }
        }
        /// <summary>
        /// 设置无气泡框位置
        /// </summary>
        private void ResetNoBubblePos()
        {
            m_LabelContent.cachedTransform.localPosition = new Vector3(m_LabelContent.cachedTransform.localPosition.x, CONTENT_ORIGIN_POS, m_LabelContent.cachedTransform.localPosition.z);
        }

        /// <summary>
        /// 设置气泡位置
        /// </summary>
        private void SetBubblePos()
        {
            Transform trans = null;
            for (int i = 0, count = m_SpriteContentBG.transform.childCount; i < count; i++)
            {
                trans = m_SpriteContentBG.transform.GetChild(i);
                if (trans.gameObject.activeSelf)
                {
                    if (trans.gameObject.name == "Frame1")
                    {
                        m_LabelContent.cachedTransform.localPosition = new Vector3(m_LabelContent.cachedTransform.localPosition.x, BUBBLE_FRAME1_OFFSET, m_LabelContent.cachedTransform.localPosition.z);
                    }
                    else
                    {
                        m_LabelContent.cachedTransform.localPosition = new Vector3(m_LabelContent.cachedTransform.localPosition.x, BUBBLE_FRAME2_OFFSET, m_LabelContent.cachedTransform.localPosition.z);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the whole cell for one message. In order it lays out the label origin, fills the
        /// channel and identity, processes the text, attaches symbols and stickers, chooses the
        /// bubble (SetContentPos), and then positions the label and join button from the final
        /// bubble state. The later steps read values that earlier steps write, so the order
        /// matters.
        /// </summary>
        public void Init(ChatInfo info, UI_ChatWnd wnd, bool isAutoPlay = false)
        {
            m_ChatInfo = info;
            m_ChatWnd = wnd;
            m_shareClothes = info.shareClothes;
            m_modelID = info.modelID;
            channel = m_ChatInfo.Channel;
            //设置聊天位置
            m_LabelContent.width = CONTENT_WITH_SIZE;

            // Starting x: Self cells use MAX_POS, others -441. For Self cells SetContentPos
            // replaces this x.
            if (m_ChatCellType == eChatCellType.Self)
            {
                m_LabelContent.cachedTransform.localPosition = new Vector3(MAX_POS, CONTENT_ORIGIN_POS, 0);
            }
            else
            {
                m_LabelContent.cachedTransform.localPosition = new Vector3(-441f, CONTENT_ORIGIN_POS, 0);
            }
            // Senderless messages move up to the system origin. Their bubble id is zeroed so
            // SetContentPos takes the plain-background branch, which also sets isShowBubble to
            // false.
            if (m_ChatInfo.SenderRoleID == 0)
            {
                m_LabelContent.cachedTransform.localPosition = new Vector3(-441f, CONTENT_SYSTEM_ORIGIN_POS, 0);
                m_ChatInfo.chatBubbleID = 0;
            }
            //没有发送者时系统频道显示
            if (m_ChatInfo.SenderRoleID == 0 && channel != eChatChannel.System && channel != eChatChannel.Admin && channel != eChatChannel.DanceGroup && channel != eChatChannel.Idol)
            {
                channel = eChatChannel.System;
            }

            // txt collects the raw text. The layout helpers write the processed text into ct and
            // the symbol and sticker placements into the two lists.
            StringBuilder txt = new StringBuilder();
            List<SymbolInfo> lsSymbolInfo = new List<SymbolInfo>();
            List<StickerInfo> lsStickerInfo = new List<StickerInfo>();
            StringBuilder ct = new StringBuilder();
            // Offline messages show a fixed channel label and a year-month-day date built from
            // offlineTime, with no zero padding. Live messages hide the date and take the channel
            // name from the display channel.
            if (info.isOffline)
            {

                m_LabelChannel.text = Localization.Get("留言");
                if (m_LabelTime != null)
                {
                    m_LabelTime.cachedGameObject.SetActive(true);
                    DateTime onLineTime = CommonFunc.ConvertIntDateTime(info.offlineTime);
                    m_LabelTime.text = string.Format("{0}-{1}-{2}", onLineTime.Year, onLineTime.Month, onLineTime.Day);
                }
            }
            else
            {
                if (m_LabelTime != null)
                {
                    m_LabelTime.cachedGameObject.SetActive(false);
                }
                m_LabelChannel.text = ChatCommonDef.GetChannelName(channel, (HornType)(m_ChatInfo.HornType), m_ChatInfo.SenderRoleID);
            }

            // Reset so System cells, which skip the identity block, leave it at 0 and disable the
            // player board click.
            m_OwnRoleID = 0;
            m_SpriteContentBG.Update();
            // Identity block for non-System cells. Private messages from the local player read
            // name, sex, VIP and role id from ClientPlayer. Every other case reads them from the
            // message.
            if (this.m_ChatCellType != eChatCellType.System)
            {
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon();
                }
                vipIcon.gameObject.SetActive(true);
                m_LabelName.cachedGameObject.SetActive(true);
                Sex_Type sex = Sex_Type.Boy;

                if (m_ChatInfo.Channel == eChatChannel.Private)
                {
                    if (m_ChatInfo.IsSenderSelf)
                    {
                        m_OwnRoleID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
                        sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;

                        // Two-digit VIP levels sit at x 0, lower ones at x 5. For example, level 9
                        // gives an offset of (5, -30) under the portrait background.
                        float offset_x = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel >= 10 ? 0 : 5;
                        vipIcon.Init(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel, this.m_SpritePortraitBG.cachedTransform, new Vector3(offset_x, -30, 0), 0.7f, true);
                        m_LabelName.text = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
                    }
                    else
                    {
                        m_OwnRoleID = m_ChatInfo.SenderRoleID;
                        sex = m_ChatInfo.SenderRoleSex;

                        float offset_x = m_ChatInfo.VIPLevel >= 10 ? 0 : 5;
                        // When bHideVIP is set, level 0 is passed in place of the real level.
                        vipIcon.Init(m_ChatInfo.bHideVIP ? 0/* VIP关闭情况 */ : m_ChatInfo.VIPLevel, m_SpritePortraitBG.cachedTransform, new Vector3(offset_x, -30, 0), 0.7f, true);
                        m_LabelName.text = m_ChatInfo.SenderRoleName;
                    }
                }
                else
                {
                    // Outside private chat the role id and sex always come from the message, even
                    // when the local player sent it.
                    m_OwnRoleID = m_ChatInfo.SenderRoleID;
                    sex = m_ChatInfo.SenderRoleSex;
                    if (m_ChatInfo.IsSenderSelf)
                    {
                        float offset_x = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel >= 10 ? 0 : 5;
                        vipIcon.Init(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel, this.m_SpritePortraitBG.cachedTransform, new Vector3(offset_x, -30, 0), 0.7f, true);
                    }
                    else
                    {
                        float offset_x = m_ChatInfo.VIPLevel >= 10 ? 0 : 5;
                        vipIcon.Init(m_ChatInfo.bHideVIP ? 0/* VIP关闭情况 */ : m_ChatInfo.VIPLevel, m_SpritePortraitBG.cachedTransform, new Vector3(offset_x, -30, 0), 0.7f, true);
                    }

                    // The name shows the localized system name on System, is hidden (along with
                    // the VIP level) on senderless DanceGroup messages, and shows the sender name
                    // on other channels.
                    if (m_ChatInfo.Channel == eChatChannel.System)
                    {
                        m_LabelName.text = Localization.Get("Chat_System");
                    }
                    else if (m_ChatInfo.Channel == eChatChannel.Admin)
                    {
                    }
                    else if (m_ChatInfo.Channel == eChatChannel.DanceGroup && m_ChatInfo.SenderRoleID == 0)
                    {
                        m_LabelName.cachedGameObject.SetActive(false);
                        vipIcon.SetVipLevel(0);
                    }
                    else
                    {
                        m_LabelName.text = m_ChatInfo.SenderRoleName;
                    }
                }

                ShowSex(sex);
                //头衔
                ShowTitle(Config_t_common.Singleton.Array[0].f_NewPlayerTitleID);
                ShowPlayerNameEffect(m_ChatInfo.NameColor);

                // Blanks the portrait and frame and frees the old frame asset before the new loads
                // begin, so a reused cell does not show the previous sender.
                ClearTxIcon();
                if (m_TxFrame)
                {
                    // Private messages from the local player use the player's own head frame; all
                    // others use the frame id in the message.
                    ushort nID = m_ChatInfo.Channel == eChatChannel.Private && m_ChatInfo.IsSenderSelf ? CSingleton<ClientPlayer>.Singleton.RoleInfo.HeadFrame : m_ChatInfo.FrameID;
                    string iconName = ItemCommonDef.GetPlayerFrameName(nID);
                    frameAsset = new ImageAssetItem("ItemIcon/", iconName);
                    frameAsset.Load(() =>
                    {
                        m_TxFrame.mainTexture = frameAsset.TexObject;
                    });
                }
                // The portrait is requested with the local player's server id for whichever role
                // m_OwnRoleID holds. The texture is assigned when the load callback fires.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, m_OwnRoleID, sex, _data =>
                {
                    m_TxPortrait.mainTexture = _data.texture;
                });
            }

            // Voice messages add no text, so str is empty and CalculateVoiceMgsSize fills ct by
            // itself.
            if (!m_ChatInfo.IsVoice)
            {
                if (info.HornType == (byte)HornType.GroupHorn || info.HornType == (byte)HornType.Master) //入团 邀请 加空格
                {
                    txt.Append(StrJoinGroupSpace);
                }
                txt.Append(m_ChatInfo.OriginContent);
            }
            string str = txt.ToString();

            if (m_ChatInfo.IsVoice)
            {
                ChatCommonDef.CalculateVoiceMgsSize(m_LabelContent, m_ChatInfo.IsSenderSelf, str, ref ct);
            }
            else
            {
                ChatCommonDef.CalculateSymbolSize(m_LabelContent, str, ref lsSymbolInfo, ref lsStickerInfo, ref ct);
            }
            // Messages with shared clothes are drawn as underlined blue text to show they can be
            // clicked; otherwise the flag is cleared so OnClickShareCloth does nothing. The flag
            // is set again for every message that has shared clothes.
            if (m_shareClothes.Count > 0)
            {
                m_LabelContent.text = string.Format("[1449AD][u]{0}[/u][-]", ct.ToString());
                m_IsShareContent = true;
            }
            else
            {
                m_LabelContent.text = string.Format("[292828]{0}[-]", ct.ToString());
                m_IsShareContent = false;
            }

            // Each symbol comes from the window pool at 0.9 scale and is parented to the label so
            // it moves with it. Show places it from its info, and the list records it for HideUI.
            UI_Cell_ChatSymbol symbol = null;
            for (int i = 0, imax = lsSymbolInfo.Count; i < imax; i++)
            {
                symbol = m_ChatWnd.GetSymbolCell();
                symbol.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
                symbol.cachedTransform.parent = m_LabelContent.cachedTransform;
                symbol.Show(lsSymbolInfo[i]);

                m_ListSymbol.Add(symbol);
            }
            UI_Cell_ChatSticker sticker = null;
            // The background is turned on first, and any sticker whose config type is 2 turns it
            // off again and sets isShowBubble to false.
            m_SpriteContentBG.gameObject.SetActive(true);
            for (int i = 0, imax = lsStickerInfo.Count; i < imax; i++)
            {
                sticker = m_ChatWnd.GetStickerCell();
                sticker.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
                sticker.cachedTransform.parent = m_LabelContent.cachedTransform;
                sticker.Show(lsStickerInfo[i]);
                m_ListSticker.Add(sticker);
                // The sticker id is the part of the sprite name before the first '_'. For example,
                // "12_a" gives 12. A non-numeric prefix makes uint.Parse throw.
                uint stickerId = uint.Parse(sticker.GetSpriteName().Split('_')[0]);
                if (Config_t_sticker_details.Singleton.GetConfig(stickerId).f_Type == 2)
                {
                    m_SpriteContentBG.gameObject.SetActive(false);
                    info.isShowBubble = false;
                    if (m_ChatCellType == eChatCellType.Other)
                    {
                        // In Other cells a bubble-less sticker is moved to x 0, keeping its y and
                        // z.
                        sticker.cachedTransform.localPosition = new Vector3(0, sticker.cachedTransform.localPosition.y, sticker.cachedTransform.localPosition.z);
                    }
                }
            }
            if (m_BtnApplyJoinDanceGroup != null)
            {
                m_BtnApplyJoinDanceGroup.SetActive(info.HornType == (byte)HornType.GroupHorn || info.HornType == (byte)HornType.Master);
            }

            // The cell is activated before positioning, so the positions below are set on a live
            // object.
            this.cachedGameObject.SetActive(true);

            // SetContentPos may clear isShowBubble, so the bubble check below must come after it
            // to see the final value.
            SetContentPos(info);
            if (info.isShowBubble)
                SetBubblePos();
            else if (!info.isShowBubble && m_ChatInfo.Channel != eChatChannel.System)
                ResetNoBubblePos();
            if (m_BtnApplyJoinDanceGroup != null)
            {
                if (m_ChatCellType == eChatCellType.Self)
                {
                    // The x follows the bubble's left side. For example, width 402 gives -83 - 402
                    // + 30 = -455, and y is 10 below the label.
                    m_BtnApplyJoinDanceGroup.transform.localPosition = new Vector3(-83 - m_SpriteContentBG.width + JOINGROUP_OFFSET_SELFX, m_LabelContent.cachedTransform.localPosition.y + JOINGROUP_OFFSET_Y, 0);
                }
                if (m_ChatCellType == eChatCellType.Other)
                {
                    // In Other cells the button is offset from the label position by (35, -10).
                    m_BtnApplyJoinDanceGroup.transform.localPosition = m_LabelContent.transform.localPosition + new Vector3(JOINGROUP_OFFSET_OTHERX, JOINGROUP_OFFSET_Y, 0);
                }
            }
            // At minimum bubble width, places the label so its printed text sits around the
            // background's x. For example, background x -300 with printed width 60 gives -300 - 30
            // - 5 = -335 for self messages. Others use +50 instead of -5, and System is excluded.
            if (m_SpriteContentBG.width == BUBBLE_MINSIZE && info.IsSenderSelf)
            {
                m_LabelContent.transform.localPosition = new Vector3(m_SpriteContentBG.transform.localPosition.x - m_LabelContent.printedSize.x / 2 - 5, m_LabelContent.transform.localPosition.y, m_LabelContent.transform.localPosition.z);
            }
            if (m_SpriteContentBG.width == BUBBLE_MINSIZE && !info.IsSenderSelf && m_ChatInfo.Channel != eChatChannel.System)
            {
                m_LabelContent.transform.localPosition = new Vector3(m_SpriteContentBG.transform.localPosition.x + 50 - m_LabelContent.printedSize.x / 2, m_LabelContent.transform.localPosition.y, m_LabelContent.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Sizes the content background, positions Self cells, and chooses the bubble. A nonzero
        /// chatBubbleID looks up the bubble config and dresses the background and at most one
        /// frame. Otherwise it falls back to the channel's plain background and sets isShowBubble
        /// to false.
        /// </summary>
        public void SetContentPos(ChatInfo info)

        {
            m_SpriteContentBG.width = 402;
            if (m_SpriteContentBG.width < BUBBLE_MINSIZE)
            {
                m_SpriteContentBG.width = BUBBLE_MINSIZE;
            }

            //计算位置
            if (m_ChatCellType == eChatCellType.Self)
            {
                // With width 402 the label goes to x = -83 - 402 = -485, and the background to
                // -485 + 201 - 10 = -294 (integer division of the width), at the same y.
                m_LabelContent.cachedTransform.localPosition = new Vector3(-83 - m_SpriteContentBG.width, m_LabelContent.cachedTransform.localPosition.y, 0);
                Vector3 bgPos = new Vector3(m_LabelContent.cachedTransform.localPosition.x + m_SpriteContentBG.width / 2 - 10, m_LabelContent.cachedTransform.localPosition.y, m_LabelContent.cachedTransform.localPosition.z);
                m_SpriteContentBG.cachedTransform.localPosition = bgPos;
            }

            // Uses the display channel, so a relabelled senderless message gets the System
            // background.
            m_SpriteChannelBG.spriteName = ChatCommonDef.GetChannelBGSpriteName(channel, m_ChatInfo.SenderRoleID);

            if (m_ChatInfo.chatBubbleID != 0)
            {
                Item_t_beautify_bubble bubble = System.Array.Find(Config_t_beautify_bubble.Singleton.Array,
                    a => a.f_Index == m_ChatInfo.chatBubbleID);

                m_SpriteContentBG.spriteName = "ChatBubble/" + bubble.f_BgName;
                // The effect asset is created here because the Effect branch in the frame loop
                // loads it.
                if (bubble.m_BeautifyButtlePosType == BeautifyButtlePosType.Effect)
                {
                    effect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_ChatWindow, bubble.f_TopName);
                }
                if (m_SpriteContentFrame != null)
                {
                    for (int i = 0; i < m_SpriteContentFrame.Length; i++)
                    {
                        if (bubble.f_BubbleType == (uint)(i + 1))
                        {
                            m_SpriteContentFrame[i].gameObject.SetActive(true);
                            m_SpriteContentFrame[i].spriteName = "ChatBubble/" + bubble.f_TopName;
                            UIWidget widget = m_SpriteContentFrame[i].GetComponent<UIWidget>();
                            UISpriteData spriteData = m_SpriteContentFrame[i].GetAtlasSprite();
                            // LeftTop frames read left and right offsets from f_BubblePos, both
                            // measured from the target's relative-1 side. An optional third value
                            // sets the frame's local y. Height is the sprite height plus top and
                            // bottom padding, times pixelSize; for example, 40 + 2 + 2 at
                            // pixelSize 1 gives 44.
                            if (bubble.m_BeautifyButtlePosType == BeautifyButtlePosType.LeftTop)
                            {
                                float[] anchors = GameHelper.ParseFloatArray(bubble.f_BubblePos);
                                widget.leftAnchor.Set(1, anchors[0]);
                                widget.rightAnchor.Set(1, anchors[1]);
                                if (anchors.Length > 2)
                                    m_SpriteContentFrame[i].cachedTransform.localPosition = new Vector3(m_SpriteContentFrame[i].cachedTransform.localPosition.x,
                                        anchors[2], m_SpriteContentFrame[i].cachedTransform.localPosition.z);

                                int height = Mathf.RoundToInt(m_SpriteContentFrame[i].pixelSize * (spriteData.height + spriteData.paddingTop + spriteData.paddingBottom));
                                m_SpriteContentFrame[i].height = height;
                            }
                            else
                                if (bubble.m_BeautifyButtlePosType == BeautifyButtlePosType.Left)
                            {
                                float[] anchors = GameHelper.ParseFloatArray(bubble.f_BubblePos);
                                int width = Mathf.RoundToInt(m_SpriteContentFrame[i].pixelSize * (spriteData.width + spriteData.paddingLeft + spriteData.paddingRight));
                                m_SpriteContentFrame[i].width = width;
                                widget.leftAnchor.Set(1, -width / 1.5f);
                                widget.rightAnchor.Set(1, width / 3f);
                                widget.bottomAnchor.Set(0, anchors[0]);
                                widget.topAnchor.Set(1, anchors[1]);
                            }
                            else if (bubble.m_BeautifyButtlePosType == BeautifyButtlePosType.Box)
                            {
                                float[] anchors = GameHelper.ParseFloatArray(bubble.f_BubblePos);
                                widget.leftAnchor.Set(0, anchors[0]);
                                widget.rightAnchor.Set(1, anchors[1]);
                                widget.bottomAnchor.Set(0, anchors[2]);
                                widget.topAnchor.Set(1, anchors[3]);

                            }
                            else if (bubble.m_BeautifyButtlePosType == BeautifyButtlePosType.Effect)
                            {
                                // After the asset loads, one pooled instance is placed at each
                                // effect anchor with zero offset and unit scale, and tracked for
                                // HideUI. Instances at "RightTop" or "LeftBottom" are rotated 180
                                // degrees about Y to mirror them.
                                effect.Load(() =>
                                {
                                    for (int j = 0; j < m_EffectPos.Length; j++)
                                    {
                                        GameObject obj = m_ChatWnd.GetEffectCell(effect);
                                        obj.transform.parent = m_EffectPos[j].transform;
                                        obj.name = "effecttx";
                                        obj.transform.localPosition = Vector3.zero;
                                        obj.transform.localScale = Vector3.one;
                                        obj.SetActive(true);
                                        m_ListEffect.Add(obj);
                                        if (m_EffectPos[j].name == "RightTop" || m_EffectPos[j].name == "LeftBottom")
                                        {
                                            obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
                                        }
                                    }
                                });
                            }
                        }
                        else
                        {
                            m_SpriteContentFrame[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // No bubble id: plain background for the display channel, and every decorative
                // frame hidden.
                info.isShowBubble = false;
                m_SpriteContentBG.spriteName = ChatCommonDef.GetContentBGSpriteName(channel, m_ChatInfo.SenderRoleID);
                if (m_SpriteContentFrame != null)
                {
                    for (int i = 0; i < m_SpriteContentFrame.Length; i++)
                    {
                        m_SpriteContentFrame[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void HideUI()
        {
            if (null != m_ChatInfo && m_ChatInfo.IsVoice)
            {
                if (null != voiceMsgCtrl)
                    voiceMsgCtrl = null;
            }
            for (int i = 0, imax = m_ListSymbol.Count; i < imax; i++)
            {
                m_ListSymbol[i].Hide();
                m_ChatWnd.RecycleSymbolCell(m_ListSymbol[i]);
            }
            m_ListSymbol.Clear();
            for (int i = 0, imax = m_ListSticker.Count; i < imax; i++)
            {
                m_ListSticker[i].Hide();
                m_ChatWnd.RecycleStickerCell(m_ListSticker[i]);
            }
            m_ListSticker.Clear();
            for (int i = 0, imax = m_ListEffect.Count; i < imax; i++)
            {
                m_ListEffect[i].SetActive(false);
                m_ChatWnd.RecycleEffectCell(m_ListEffect[i]);
            }
            m_ListEffect.Clear();
            this.cachedGameObject.SetActive(false);
            m_ChatInfo = null;
            m_ChatWnd = null;
            // Frees the frame asset and blanks both textures, and empties the label, so nothing
            // from this message shows on reuse.
            ClearTxIcon();
            m_LabelContent.text = "";
            ClearEffectTitle();
            if (effect != null)
            {
                effect.Destroy();
                effect = null;
            }
        }
        /// <summary>
        /// Releases the frame asset if the cell is destroyed without HideUI.
        /// </summary>
        void OnDestroy()
        {
            ClearTxIcon();
        }
        /// <summary>
        /// Each step is guarded, so calling this repeatedly or before any load is harmless.
        /// </summary>
        private void ClearTxIcon()
        {
            if (m_TxPortrait)
            {
                m_TxPortrait.mainTexture = null;
            }
            if (m_TxFrame)
            {
                m_TxFrame.mainTexture = null;
            }
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }
        /// <summary>
        /// Does nothing for role id 0. Otherwise it passes the role and the label's text, colour
        /// markup included, to the window.
        /// </summary>
        void OnClickBtnInfo(GameObject go)
        {
            if (m_OwnRoleID == 0)
            {
                return;
            }
            m_ChatWnd.OnClickCellShowPlayerBoard(m_OwnRoleID, m_LabelContent.text);
        }
        void OnClickBtnContentInfo(GameObject go)
        {
        }
        /// <summary>
        /// For a group-recruit horn, checks in turn that the player has no dance group and that the
        /// feature is unlocked, and shows a tip and stops if either fails. It then sends an apply
        /// request with the wait indicator on. A nonzero reply code is shown as a tip looked up by
        /// its number. A master horn sends a master apply for the message's masterId.
        /// </summary>
        void OnClickApplyJoinDanceGroup(GameObject go)
        {
            switch (m_ChatInfo.HornType)
            {
                case (byte)HornType.GroupHorn:
                    {
                        if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                        {
                            UIMessageMgr.ShowMessageTipsById("Chat_JoinedInDanceGroup");
                            break;
                        }
                        if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.DanceGroup))
                        {
                            UIMessageMgr.ShowMessageTipsById("NoEnoughLevelCantJoinDG");
                            break;
                        }
                        if (m_ChatInfo != null)
                        {
                            GameMsg_C2S_DanceGroup_Apply applyInfo = new GameMsg_C2S_DanceGroup_Apply();
                            applyInfo.m_nDanceGroupID = m_ChatInfo.danceGroupId;
                            UIMessageMgr.ShowMsgWait(true);
                            ClientHandle.SendMsgDanceGroupApply(applyInfo, (res) =>
                            {
                                UIMessageMgr.ShowMsgWait(false);
                                if (res.m_nMsgCode != 0)
                                {
                                    UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
                                }
                            });
                        }
                    }
                    break;
                case (byte)HornType.Master:
                    {
                        CSingleton<ClientMaster>.Singleton.SendMasterApply(m_ChatInfo.masterId);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing unless the message was marked as sharing clothes. Default fashion items are
        /// removed first; if none remain, a tip is shown instead of the preview window.
        /// </summary>
        void OnClickShareCloth(GameObject go)
        {
            var showList = Config_t_default_fashion.Singleton.EliminateDefault(m_shareClothes);
            if (m_IsShareContent)
            {
                if (showList.Count > 0)
                {
                    UI_ItemInfoPreviewWnd.Create(new UI_ItemInfoPreviewWnd.ClothsShowParam()
                    {
                        isItemInfo = false,
                        modelID = m_modelID,
                        curShowClothsData = showList
                    });
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("当前没有需要详情展示的装备"));
                }
            }
        }

        #endregion

        #region 称号
        /// <summary>
        /// With a matching id, the node is hidden while it is filled, then shown with only one of
        /// the two visuals. Type 0 shows the sprite. Type 1 loads the title's effect prefab, puts
        /// it on layer 8 under the title node and scales it by f_TitleScale. If the config is
        /// missing, the node stays hidden.
        /// </summary>
        void ShowTitle(uint titleId)
        {
            //聊天通过SetChatData保存的，此时还是上一次的旧数据,对比是否需要刷新UI
            // Only the new-player title shows in chat; a reused cell hides the last message's.
            if (m_ChatInfo.TitleId != titleId)
            {
                if (null != m_NodeTitle)
                    m_NodeTitle.SetActive(false);
                return;
            }

            if (null != m_NodeTitle)
            {
                var currConfig = Config_t_title.Singleton.GetConfig(titleId);//配置表数据
                string titleAtlasSprite = "{0}";//图集图片
                m_NodeTitle.SetActive(false);
                if (currConfig != null)
                {
                    if (currConfig.f_TitleType == 0)
                    {
                        m_TitleName.text = currConfig.f_TitleName;
                        m_TitleSprite.spriteName = string.Format(titleAtlasSprite, currConfig.f_TextBG);
                    }
                    else if (1 == currConfig.f_TitleType)
                    {
                        // The previous effect title is destroyed first, so effectTitleObj is null
                        // and the new prefab loads.
                        ClearEffectTitle();
                        if (!string.IsNullOrEmpty(currConfig.f_TextBG))
                        {
                            modelAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_ModelOther, currConfig.f_TextBG.ToLower());
                        }
                        if (modelAssetItem != null && effectTitleObj == null)
                        {
                            modelAssetItem.Load(() =>
                            {
                                effectTitleObj = UnityEngine.Object.Instantiate(modelAssetItem.Prefab) as GameObject;
                                NGUITools.SetLayer(effectTitleObj, 8);
                                effectTitleObj.transform.parent = m_NodeTitle.transform;
                                effectTitleObj.transform.localPosition = new Vector3(0, 0, 0);
                                effectTitleObj.transform.localRotation = Quaternion.identity;

                                //缩放特效
                                float f_scale = 1;
                                // Parsed with the invariant culture so a value like "1.5" reads
                                // the same in every locale. A malformed value makes float.Parse
                                // throw inside the load callback.
                                f_scale = float.Parse(currConfig.f_TitleScale, System.Globalization.CultureInfo.InvariantCulture);
                                effectTitleObj.transform.localScale = new Vector3(f_scale, f_scale, f_scale);
                                effectTitleObj.AddComponent<EffectClip>();//渲染剪裁组件

                                effectTitleObj.SetActive(true);
                                //界面特效是静态粒子类型，要调渲染层级
                                effectTitleObj.AddComponent<UISelfParticalEffectAutoSort>();

                                // Particle sizes and speeds are not affected by transform scale
                                // alone, so they are scaled separately to match.
                                ScaleParticleEffect(effectTitleObj, f_scale);
                            });
                        }
                    }

                    m_TitleName.text = currConfig.f_TitleName;
                    m_TitleSprite.spriteName = string.Format(titleAtlasSprite, (currConfig.f_TextBG));
                    m_NodeTitle.SetActive(true);
                    m_TitleSprite.cachedGameObject.SetActive(currConfig.f_TitleType == 0);
                    if (null != effectTitleObj)
                    {
                        effectTitleObj.SetActive(currConfig.f_TitleType == 1);
                    }
                }
            }
        }
        /// <summary>
        /// 缩放粒子特效
        /// </summary>
        void ScaleParticleEffect
           (GameObject obj, float scaleMultiplier)
        {
            var particles = obj.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem particle in particles)
            {
                particle.transform.localPosition = particle.transform.localPosition * scaleMultiplier;
                particle.startSize = particle.startSize * scaleMultiplier;
                particle.gravityModifier = particle.gravityModifier * scaleMultiplier;
                particle.startSpeed = particle.startSpeed * scaleMultiplier;
            }
            var trails = obj.GetComponentsInChildren<TrailRenderer>();
            foreach (TrailRenderer trail in trails)
            {
                trail.startWidth = trail.startWidth * scaleMultiplier;
                trail.endWidth = trail.endWidth * scaleMultiplier;
            }
        }
        /// <summary>
        /// 清除预览特效资源及特效物体
        /// </summary>
        void ClearEffectTitle()
        {
            if (modelAssetItem != null)
            {
                modelAssetItem.Destroy();
                modelAssetItem = null;
                UnityEngine.Object.Destroy(effectTitleObj);
                effectTitleObj = null;
            }
        }
        #endregion

        #region 性别
        /// <summary>
        /// 设置性别显示
        /// </summary>
        private void ShowSex(Sex_Type sex)
        {
            if (null != m_PlayerSex)
            {
                if (sex == Sex_Type.Boy)
                {
                    m_PlayerSex.spriteName = "chat_bubble2/gender_boy";
                }
                else
                {
                    m_PlayerSex.spriteName = "chat_bubble2/gender_girl";
                }
            }
        }
        #endregion


        #region 名字渐变

        /// <summary>
        /// A nonzero id starts the gradient on a component added to the name label the first time.
        /// Id 0 makes no call at all.
        /// </summary>
        void ShowPlayerNameEffect(uint id)
        {
            if (id != 0)
            {
                if (null == nameEffect)
                {
                    nameEffect = this.m_LabelName.gameObject.AddComponent<UI_ChatInfoNameEffect>();
                }
                nameEffect.StartNameEffect(id);
            }
        }

        /// <summary>
        /// Clears the running effect and drops the reference, so a later ShowPlayerNameEffect adds
        /// a new component.
        /// </summary>
        void DestroyNameEffect()
        {
            if (null != nameEffect)
            {
                nameEffect.ClearEffect();
                nameEffect = null;
            }
        }
        #endregion


    }
}
