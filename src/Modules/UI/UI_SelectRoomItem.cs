/*
 * Fills one entry of the room-selection list. InitRoom fills it from a RoomBriefInfo for the
 * current tab type: room number, name, started state, lock, flags, a mode icon and the player
 * heads by sex, and then it activates the entry. The star-sign tab shows the sign's name and art,
 * and the normal tab shows the dance mode icon and a difficulty. Clicking the background asks the
 * owning UI_SelectRoomWnd to enter the room with an empty password, unless the room is full.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_SelectRoomItem : MonoBehaviour
    {
        [SerializeField]
        UILabel m_RoomNum;
        [SerializeField]
        UILabel m_RoomName;
        [SerializeField]
        UILabel m_ModeName;
        [SerializeField]
        UILabel m_ModeDiff;
        [SerializeField]
        UILabel m_PlayerCount;
        [SerializeField]
        UILabel m_StarNameLabel;
        [SerializeField]
        UISprite m_Lock;
        [SerializeField]
        UITexture m_ModeIcon;
        [SerializeField]
        UISprite[] m_HeadSprites;
        [SerializeField]
        GameObject m_RoomBg;
        [SerializeField]
        GameObject m_VIPSign;
        [SerializeField]
        GameObject m_RePlayer;
        [SerializeField]
        GameObject m_CoupleSign;
        [SerializeField]
        GameObject m_homeMark;

        [SerializeField]
        UILabel m_LblState;

        UI_SelectRoomWnd m_RoomWnd;

        /// <summary>
        /// This flag is set true only when InitRoom accepts a room, and it guards the click.
        /// </summary>
        bool m_IsValid = false;
        uint m_RoomId;
        CreateRoomType cerateRoomType; // 房间带回来的 房间类型
        uint m_hostRoleId; // 房主的id， 在申请加入家庭房间时验证
        bool m_isHome;
        bool isFull;

        uint currBossId;  // 当前选择的bossId
        CreateRoomType currRoomType;   // 当前分页类型

        Common.ImageAssetItem itemAsset;
        
        // delete current room
        public void ClearRoom()
        {
            m_IsValid = false;
        }

        void Awake()
        {
            UIEventListener.Get(m_RoomBg).onClick = OnClickBg;
        }

        void OnDestroy()
        {
            if (null != itemAsset)
            {
                itemAsset.Destroy();
                itemAsset = null;
                m_ModeIcon.mainTexture = null;
            }
        }

        public void InitRoom(UnityGMClient.RoomBriefInfo roomInfo, UI_SelectRoomWnd wnd, CreateRoomType roomType)
        {
            // A null roomInfo, or a room rejected by the type check below, returns early and
            // leaves the entry's previous content and active state as they were.
            if (null == roomInfo)
                return;

            cerateRoomType = (CreateRoomType)roomInfo.m_nType;

            // 当前分支类型为 Normal  无论房间带回来的类型是什么 都要作为Normal处理
            if (roomType != cerateRoomType && cerateRoomType != CreateRoomType.Hoom_Room)
                return;

            currRoomType = roomType;
            currBossId = 0;

            m_RoomWnd = wnd;

            m_IsValid = true;
            m_RoomId = roomInfo.m_nRoomID;
            m_hostRoleId = roomInfo.m_nHostRoleId;
            m_isHome = roomInfo.m_nIsHoomRoom;
            // "D3" pads the number to at least three digits, so room 7 shows as "007" and room
            // 1234 shows as "1234".
            m_RoomNum.text = m_RoomId.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
            m_LblState.text = roomInfo.m_bStart ? Localization.Get("已开始") : Localization.Get("未开始......");
            m_Lock.spriteName = roomInfo.m_bHasPassword ? "y_sign_lock" : "y_sign_nolock";
            m_RePlayer.SetActive(roomInfo.m_bHasOldPlayer);
            m_CoupleSign.SetActive(roomInfo.IsCoupleDance);
            m_VIPSign.SetActive(roomInfo.m_bHasVIP);
            m_homeMark.SetActive(CreateRoomType.Hoom_Room == cerateRoomType);

            // The previous room's icon asset is freed before a new one is made, so a reused entry
            // does not show an old icon.
            if (null != itemAsset)
            {
                itemAsset.Destroy();
                itemAsset = null;
                m_ModeIcon.mainTexture = null;
            }
            
            m_ModeName.text = "";
            m_StarNameLabel.text = "";
            if (roomType == CreateRoomType.StarSignRoom)
            {   // 星座房
                m_ModeName.cachedGameObject.SetActive(false);
                m_ModeDiff.cachedGameObject.SetActive(false);

                m_StarNameLabel.cachedGameObject.SetActive(true);
                // On the star-sign tab, m_nExtend holds the star-sign config id, and an id of 0
                // loads no icon.
                currBossId = (uint)roomInfo.m_nExtend;
                Item_t_star_sign starConfig = Config_t_star_sign.Singleton.GetConfig(currBossId);
                if (null != starConfig)
                {
                    m_StarNameLabel.text = starConfig.f_StarSignName;
                }

                if (currBossId > 0)
                {
                    if (null == itemAsset)
                    {                        
                        itemAsset = new ImageAssetItem("StarSignImage/", string.Format("StarSign_S_{0}",currBossId ), true);                       
                    }
                    if (null != itemAsset)
                    {
                        itemAsset.Load(() =>
                        {
                            m_ModeIcon.mainTexture = itemAsset.TexObject;
                        });
                    }
                }                
            }
            else if (roomType == CreateRoomType.Normal)
            {   // 普通房
                m_ModeName.cachedGameObject.SetActive(true);
                m_ModeDiff.cachedGameObject.SetActive(true);

                m_StarNameLabel.cachedGameObject.SetActive(false);
                int diff = 0;
                // On the normal tab, m_nExtend packs the mode in its high 16 bits and the
                // difficulty in its low 16 bits. For example, 0x00030002 gives mode 3 and
                // difficulty 2, which shows the 普通 label in its purple colour.
                int danceMode = roomInfo.m_nExtend >> 16;
                diff = roomInfo.m_nExtend & 0xFFFF;
                if (diff == 1)
                {
                    m_ModeDiff.text = Localization.Get("简单");
                    m_ModeDiff.effectColor = new Color32(0x3f, 0xb6, 0x96, 0xff);
                }
                else if (diff == 2)
                {
                    m_ModeDiff.text = Localization.Get("普通");
                    m_ModeDiff.effectColor = new Color32(0x81, 0x72, 0xd5, 0xff);
                }
                else if (diff == 3)
                {
                    m_ModeDiff.text = Localization.Get("困难");
                    m_ModeDiff.effectColor = new Color32(0xff, 0x5f, 0xd5, 0xff);
                }
                else
                {
                    m_ModeDiff.text = "???";
                }
                                
                var modeIconName = "";
                Dance.eDanceGameMode mode = (Dance.eDanceGameMode)danceMode;
                string modeName = CSingleton<ClientRoom>.Singleton.GetModeNameByMode(mode);

                if (mode == Dance.eDanceGameMode.Bubble)
                {
                    modeIconName = "hubble";
                }
                else if (mode == Dance.eDanceGameMode.Audition)
                {
                    modeIconName = "vigorous";
                }
                else if (mode == Dance.eDanceGameMode.Dynamic)
                {
                    modeIconName = "innervation";
                }
                else if (mode == Dance.eDanceGameMode.Track)
                {
                    modeIconName = "track";
                }
                else if (mode == Dance.eDanceGameMode.BurstAu)
                {
                    modeIconName = "burst_au";
                }
                else if (mode == Dance.eDanceGameMode.VOS)
                {
                    modeIconName = "vos";
                }

                if (null == itemAsset)
                {
                    itemAsset = new ImageAssetItem("RoomModelFlag/", modeIconName, true);
                }
                if (null != itemAsset)
                {
                    itemAsset.Load(() =>
                    {
                        m_ModeIcon.mainTexture = itemAsset.TexObject;
                        // The mode name is written only when the icon has loaded, so it stays
                        // blank until then.
                        m_ModeName.text = modeName;
                    });
                }
            }

            #region Show player info.
            int index = 0;
            int playerCount = 0;
            // Sorting puts the sex codes in ascending order, so the heads group by sex. Heads left
            // over from an earlier room are hidden first.
            for (int h = 0; h < m_HeadSprites.Length; h++)
            {
                if (null != m_HeadSprites[h])
                    m_HeadSprites[h].gameObject.SetActive(false);
            }
            if (null != roomInfo.m_listPlayerSex)
            {
                roomInfo.m_listPlayerSex.Sort(ComparePlayerList);
                for (int i = 0; i < roomInfo.m_listPlayerSex.Count; i++)
                {
                    string spriteName = "";

                    // Heads fill the sprite slots in sorted order. A code that is neither male nor
                    // female still takes a slot but leaves it hidden and is not counted.
                    if (null != m_HeadSprites[index])
                    {
                        if (roomInfo.m_listPlayerSex[i] == (int)ESexType.eSex_Male)
                        {
                            playerCount++;
                            spriteName = "y_player_blue";
                        }
                        else if (roomInfo.m_listPlayerSex[i] == (int)ESexType.eSex_Female)
                        {
                            playerCount++;
                            spriteName = "y_player_red";
                        }
                        
                        m_HeadSprites[index].gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
                        
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            m_HeadSprites[index].spriteName = spriteName;                            
                        }

                        index++;
                    }
                }
            }
            // Shows the counted heads over the capacity; for example, 3 heads in a room of 6 shows
            // "3/6".
            m_PlayerCount.text = string.Format("{0}/{1}", playerCount.ToString(), roomInfo.m_nCapacity.ToString());
            // When every sex code is male or female, playerCount equals the list's length, so this
            // reduces to m_nCurCount >= m_nCapacity.
            isFull = playerCount + roomInfo.m_nCurCount >= roomInfo.m_nCapacity + (null != roomInfo.m_listPlayerSex ? roomInfo.m_listPlayerSex.Count : 0);
            #endregion

            SetItemState(true);
        }

        public void SetItemState(bool p)
        {
            gameObject.SetActive(p);
        }

        /// <summary>
        /// Plain ascending order of the sex codes.
        /// </summary>
        int ComparePlayerList(int _a, int _b)
        {
            return _a.CompareTo(_b);
        }

        void OnClickBg(GameObject go)
        {
            EnterRoom();
        }

        void EnterRoom()
        {
            if (isFull)
            {
                // The full check comes before the validity check, so a full room shows the tip
                // even when the entry has been cleared.
                UIMessageMgr.ShowMessageTipsById("Room_IsFull");
            }
            else
            {
                if (m_IsValid && null != m_RoomWnd)
                {
                    // Sends an empty password along with the host role id and home flag stored by
                    // InitRoom.
                    m_RoomWnd.EnterRoom(m_RoomId, "", m_hostRoleId, m_isHome);
                }
            }
        }

        public void HideItem()
        {
        }
    }
}
