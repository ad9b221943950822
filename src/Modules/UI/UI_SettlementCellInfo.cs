/*
 * Fills one row of a settlement results list from a SettlementPlayer and lets the viewer send that
 * player a friend request. InitInfo fills everything in one pass. It also stores the player for
 * the add-friend click and starts the head photo load, which finishes later through a callback.
 * The row starts on its base-info node. After AddListener, each "OnSettlementToggle" message
 * switches between the base-info node and the count-label node until RemoveListener is called.
 */
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;

using Modules.UI;
using ClientData;

namespace Modules.UI
{
    public class UI_SettlementCellInfo : MonoBehaviour
    {
        [SerializeField] private UISprite m_BgSp = null;
        [SerializeField] private UILabel m_NameLbl = null;
        [SerializeField] private UILabel m_ScoreLbl = null;
        [SerializeField] private UISprite m_LvSp = null;
        [SerializeField] private GameObject addFriendBtn = null;
        [SerializeField] private UILabel s_perfectLbl;
        [SerializeField] private UILabel perfect;
        [SerializeField] private UILabel great;
        [SerializeField] private UILabel cool;
        [SerializeField] private UILabel missLbl = null;
        [SerializeField] private UILabel comboLbl = null;
        [SerializeField] private GameObject lblNode;
        [SerializeField] private GameObject baseInfoNode;
        [SerializeField] private UITexture m_icon;
        [SerializeField] private UILabel m_labelRank;
        [SerializeField] private GameObject APSpirit;
        [SerializeField] private GameObject ACSpirit;

        [HideInInspector] public TweenPosition m_TweenPos;
        /// <summary>
        /// Holds the same value as roleId but is public, so other code can read which player this
        /// row shows.
        /// </summary>
        [HideInInspector] public uint m_RoleId = 0;

        [SerializeField] private UISprite spLove; // 爱心
        [SerializeField] private UILabel lblLoveValue;

        uint roleId = 0;
        SettlementPlayer currPlayerData = null;

        /// <summary>
        /// The click handler is bound once per row, so calling InitInfo again to reuse the row does
        /// not rebind it.
        /// </summary>
        void Awake()
        {
            UIEventListener.Get(addFriendBtn).onClick = OnClickAddFriendBtn;
        }
        
        /// <summary>
        /// isCoupleDance decides both the background rule and whether the love value is shown.
        /// </summary>
        public void InitInfo(SettlementPlayer data, bool isCoupleDance)
        {
            currPlayerData = data;
            roleId = data.roleId;
            m_RoleId = data.roleId;

            //是双人舞玩法
            if(isCoupleDance)
            {
                // In couple dance the background follows team color; a team other than blue or red
                // leaves the previous sprite name in place.
                if (data.playerData.TeamColor == ERoomTeamColor.ERoomTeamColor_Blue)
                {
                    m_BgSp.spriteName = "sprite_reward2";
                }
                else if (data.playerData.TeamColor == ERoomTeamColor.ERoomTeamColor_Red)
                {
                    m_BgSp.spriteName =  "sprite_reward4";
                }
            }
            else
            {
                // Outside couple dance, only the local player's own row gets the "sprite_reward2"
                // background.
                m_BgSp.spriteName = data.roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID ? "sprite_reward2" : "sprite_reward3";    
            }
            m_NameLbl.text = data.name;
            m_ScoreLbl.text = data.score.ToString();
            // The level is shown as a sprite named by the level number itself, so level 12 needs a
            // sprite named "12" in the atlas.
            m_LvSp.spriteName = data.level.ToString();
            m_TweenPos = this.gameObject.GetComponent<TweenPosition>();
            // The button is hidden on the local player's own row, so it only appears for other
            // players.
            addFriendBtn.SetActive(data.roleId != CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);

            s_perfectLbl.text = "S.Perfect " + data.perfectCount.ToString();
            perfect.text = "Perfect " + data.greatCount.ToString();
            great.text = "Great " + data.coolCount.ToString();
            cool.text = "Cool " + data.badCount.ToString();
            missLbl.text = "Miss " + data.missCount.ToString();
            comboLbl.text = "Combo " + data.comboCount.ToString();

            // The load is asynchronous and a null result leaves the current icon in place; the
            // server ID comes from the local player, not from data.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, data.roleId, data.sexType, (_data) => {
                if (_data != null)
                {
                    this.m_icon.mainTexture = _data.texture;
                }
            });
            // Every fill starts on the base-info view, whatever the toggle state was before.
            this.SetWidgetState(true);
            this.gameObject.SetActive(true);

            m_labelRank.text = data.rank.ToString();

            APSpirit.SetActive(false);
            ACSpirit.SetActive(false);
            // A row with no misses gets a badge: APSpirit when coolCount and badCount are both
            // zero, ACSpirit otherwise. Example: miss 0 and cool 2 gives ACSpirit; miss 1 gives
            // neither.
            if(data.missCount == 0)
            {
                if(data.coolCount == 0 && data.badCount == 0)
                {
                    APSpirit.SetActive(true);
                }
                else
                {
                    ACSpirit.SetActive(true);
                }
            }

            if (isCoupleDance)
            {
                this.spLove.cachedGameObject.SetActive(true);
                this.lblLoveValue.text = data.loveValue.ToString();
            }
            else
            {
                this.spLove.cachedGameObject.SetActive(false);
            }
        }

        private void OnClickAddFriendBtn(GameObject go)
        {
            // Uses the player stored by the last InitInfo call, so this only works after InitInfo
            // has run.
            CSingleton<ClientFriend>.Singleton.FriendApply(this.roleId, currPlayerData.sexType, currPlayerData.name);
        }
        /// <summary>
        /// The two nodes are always opposite: true shows base info and false shows the count
        /// labels.
        /// </summary>
        private void SetWidgetState(bool isBaseInfo)
        {
            baseInfoNode.SetActive(isBaseInfo);
            lblNode.SetActive(!isBaseInfo);
        }

        /// <summary>
        /// Not called from this class, so the owner must pair it with RemoveListener to keep
        /// OnToggle from staying registered after the row is done.
        /// </summary>
        public void AddListener()
        {
            Messenger<bool>.AddListener("OnSettlementToggle", OnToggle);
        }
        public void RemoveListener()
        {
            Messenger<bool>.RemoveListener("OnSettlementToggle", OnToggle);
        }
        void OnToggle(bool _data)
        {
            this.SetWidgetState(_data);
        }
    }
}
