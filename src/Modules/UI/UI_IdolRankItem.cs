/*
 * The row's data comes only from Init, and Start binds the three click targets. Each handler reads
 * m_item.groupId, so Init must run before any click. The member lookup subscribes to its reply
 * message right after sending the request and unsubscribes at the first reply. It opens the member
 * window only when the group was found.
 */
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One ranking row: it shows the group's name, charm, call score, rank and logo, and a penalty
    /// icon while the group is on a win streak. Clicking the row opens its past battles, its logo
    /// the group's members.
    /// </summary>
    public class UI_IdolRankItem : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_textureIcon;

        [SerializeField]
        private UILabel m_labelName;

        [SerializeField]
        private UILabel m_labelCharm;
	
        [SerializeField]
        private UILabel m_labelCall;

        [SerializeField]
        private UILabel m_labelNum;
        
        [SerializeField]
        private UISprite m_btnDebuff;

        /// <summary>
        /// Set by Init and read by every click handler for its groupId.
        /// </summary>
        private UnityGMClient.IdolBattleGroupInfo m_item;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickedShowBattleMessage;
            UIEventListener.Get(m_btnDebuff.cachedGameObject).onClick = OnClickDebuffTips;
            UIEventListener.Get(m_textureIcon.cachedGameObject).onClick = ShowGroupMember;
        }

        public void Init(byte rank, UnityGMClient.IdolBattleGroupInfo item)
        {
            m_item = item;
            m_labelName.text = m_item.groupName;
            m_labelCharm.text = string.Format(Localization.Get("IdolAllCharmScore"), m_item.totalCharm);
            m_labelCall.text = string.Format(Localization.Get("IdolAllCallScore"), m_item.totalScore);
            // The rank is shown as a plain decimal number, for example 3 shows as "3".
            m_labelNum.text = rank.ToString();
            CSingleton<ClientIdol>.Singleton.SetGroupLogo(m_textureIcon, m_item.isCustomLogo, m_item.groupId);

            // IsConsecutiveWin fills this through ref, and it is used only when that call returns
            // true.
            string debuffSprite = string.Empty;
            if (CSingleton<ClientIdol>.Singleton.IsConsecutiveWin(item.groupId, ref debuffSprite))
            {
                m_btnDebuff.cachedGameObject.SetActive(true);
                m_btnDebuff.spriteName = debuffSprite;
            }
            else
            {
                m_btnDebuff.cachedGameObject.SetActive(false);
            }
        }

        private void ShowGroupMember(GameObject go)
        {
            CSingleton<ClientIdol>.Singleton.SendMsgSearchGroup(m_item.groupId);
            Common.Messenger.Messenger<bool, UnityGMClient.IdolGroupListInfo>.AddListener("msg_idolSearchGroupFinish", OnSearchGroupFinish);
        }

        private void OnSearchGroupFinish(bool isFind, UnityGMClient.IdolGroupListInfo info)
        {
            // Unsubscribes before checking isFind, so a not-found reply also ends the
            // subscription.
            Common.Messenger.Messenger<bool, UnityGMClient.IdolGroupListInfo>.RemoveListener("msg_idolSearchGroupFinish", OnSearchGroupFinish);
            if (isFind)
            {
                ClientIdolGroupListInfo groupInfo = new ClientIdolGroupListInfo();
                groupInfo.Init(info);
                // Opens the member window with the compete window as its previous window, then
                // hides the compete window.
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_member, UIFlag.ui_idol_compete, false, groupInfo);
                UIManager.GetUIWnd(UIFlag.ui_idol_compete).CachedGameObject.SetActive(false);
            }
        }

        // 单场详情
        private void OnClickedShowBattleMessage(GameObject go)
        {
            // The request takes a list of group ids, and here it holds only this row's group.
            var list = new List<uint>();
            list.Add(m_item.groupId);
            CSingleton<ClientIdol>.Singleton.SendMsgSearchBattleGroupMessage(list, UnityGMClient.EIdolBattleStage.EIdolBattleStage_WeedOut);
        }

        // debuff详细提示
        private void OnClickDebuffTips(GameObject go)
        {
            CSingleton<ClientIdol>.Singleton.ShowDebuffTipsUI(m_item.groupId);
        }
    }
}
