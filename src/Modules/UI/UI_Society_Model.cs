/*
 * Shows a 3D character model for the local player or another player in the social panel, along
 * with action buttons for that player. ShowModel is a coroutine. For the local player it builds
 * the model directly from the equipped clothes and leading spirit. For others it subscribes to
 * "GetOtherRoleInfo", sends an async info request, and waits until OnGetPlayerInfoRes sets
 * isGetPlayerInfo. That callback stores the info that the button handlers later read, starts the
 * model load, and sets button colliders and colours. ShowRoleModel and HideModel share
 * mOtherCharacter, so each new model first tears down the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Society_Model : MonoBehaviour
    {
        [SerializeField] private GameObject m_Root;
        [SerializeField] private GameObject m_ModelRoot;
        [SerializeField] private GameObject m_BtnSendPresent;
        [SerializeField] private GameObject m_BtnConfess;
        [SerializeField] private GameObject m_BtnPlayerInfo;
        [SerializeField] private GameObject m_BtnFindTa;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private UILabel m_LblPos;

        /// <summary>
        /// Cached in Awake so OnGetPlayerInfoRes can toggle clickability and tint without repeated
        /// GetComponent lookups.
        /// </summary>
        private Collider BtnFindTaCollider { get; set; }
        private Collider BtnConfessCollider { get; set; }
        private Collider BtnSendPresentCollider { get; set; }
        private UISprite BtnFindTaSp { get; set; }
        private UISprite BtnConfessSp { get; set; }
        private UISprite BtnSendSp { get; set; }

        /// <summary>
        /// Role id of the model shown or being requested; together with a non-null TargetPlayer it
        /// lets ShowModel skip reloading the same player.
        /// </summary>
        private uint m_PlayerInfoID;
        /// <summary>
        /// Filled only by OnGetPlayerInfoRes; the button handlers read its RoleID and Name.
        /// </summary>
        private OtherPlayerInfo m_OtherPlayerInfo;
        /// <summary>
        /// The spawned UI character; its number is what HideModel passes to DestroyUICharacter.
        /// </summary>
        private NewPlayer.UIPlayer mOtherCharacter;
        private bool isSelf;
        private bool isGetPlayerInfo;
        /// <summary>
        /// Becomes true only through GetPositionString, which runs only when the target is online
        /// and the trace function switch is open.
        /// </summary>
        private bool canTrace;

        void Awake()
        {
            UIEventListener.Get(m_BtnSendPresent).onClick = OnClickSendPersent;
            UIEventListener.Get(m_BtnConfess).onClick = OnClickBtnConfess;
            UIEventListener.Get(m_BtnPlayerInfo).onClick = OnClickBtnPlayerInfo;
            UIEventListener.Get(m_BtnFindTa).onClick = OnClickBtnFindTa;

            // 用于数据改变时修改按钮状态
            BtnFindTaCollider = m_BtnFindTa.GetComponent<Collider>();
            BtnConfessCollider = m_BtnConfess.GetComponent<Collider>();
            BtnSendPresentCollider = m_BtnSendPresent.GetComponent<Collider>();
            BtnFindTaSp = m_BtnFindTa.GetComponent<UISprite>();
            BtnConfessSp = m_BtnConfess.GetComponent<UISprite>();
            BtnSendSp = m_BtnSendPresent.GetComponent<UISprite>();
        }

        /// <summary>
        /// A roleID of 0 is treated the same as the local player's own id. needHideBtn affects only
        /// the other-player path, where it hides all four buttons.
        /// </summary>
        public IEnumerator ShowModel(uint roleID, bool needHideBtn = false)
        {
            if (!m_Root.activeSelf)
            {
                m_Root.SetActive(true);
            }
            m_ModelRoot.SetActive(true);

            isSelf = false;
            // The position label is hidden on every call and reshown only when the other player's
            // info allows showing a position.
            m_LblPos.cachedGameObject.SetActive(false);

            // 自己
            if (roleID == 0 || CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID == roleID)
            {
                isSelf = true;
                // 已是自己的就不再刷新模型
                if (m_CharacterCtr.TargetPlayer != null &&
                    m_PlayerInfoID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                {
                    yield break;
                }

                HideModel();

                // Copies the equipped cloth list while dropping null slots, so the model builder
                // receives only real items.
                List<ClientItemData> listItemData = new List<ClientItemData>();
                var equipedCloth = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
                for (int i = 0, count = equipedCloth.Count; i < count; ++i)
                {
                    var clientItemData = equipedCloth[i];
                    if (clientItemData != null)
                    {
                        listItemData.Add(clientItemData);
                    }
                }
                // Waits for the model load to finish before recording the id, so m_PlayerInfoID
                // matches self only once the model exists.
                yield return StartCoroutine(ShowRoleModel(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                                                          listItemData,
                                                          CSingleton<ClientSpirit>.Singleton.LeadingSpirit,
                                                          true));

                m_PlayerInfoID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;

                // The local player has no social actions on themselves, so all buttons are hidden.
                m_BtnConfess.SetActive(false);
                m_BtnFindTa.SetActive(false);
                m_BtnPlayerInfo.SetActive(false);
                m_BtnSendPresent.SetActive(false);
            }
            // 别人
            else
            {
                // 已经是这个玩家了就不再刷新模型
                if (m_CharacterCtr.TargetPlayer != null && m_PlayerInfoID == roleID)
                {
                    yield break;
                }

                m_BtnConfess.SetActive(!needHideBtn);
                m_BtnFindTa.SetActive(!needHideBtn);
                m_BtnPlayerInfo.SetActive(!needHideBtn);
                m_BtnSendPresent.SetActive(!needHideBtn);

                // Recorded before the request, so the early return above and the confession and
                // info windows use this id.
                m_PlayerInfoID = roleID;
                isGetPlayerInfo = false;

                // Subscribed once per request and removed in OnGetPlayerInfoRes, so each response
                // is handled once.
                Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);

                CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(roleID);

                // Polls every frame; the coroutine ends once OnGetPlayerInfoRes flips the flag,
                // and the model load that callback starts is not awaited here.
                while (!isGetPlayerInfo)
                {
                    yield return null;
                }
            }
        }

        private void OnGetPlayerInfoRes(OtherPlayerInfo info)
        {
            // Flag and unsubscribe come before the destroyed check, so the waiting coroutine and
            // the messenger are released even if the component is gone.
            isGetPlayerInfo = true;
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // nothing below runs on a destroyed object.
            if (this == null) { return; }

            m_OtherPlayerInfo = info;
            StartCoroutine(ShowRoleModel(info.ModelID, info.Equip, info.LeadingSpirit, true));

            // Reset first so the find button stays disabled unless the position lookup below
            // reports that tracing is possible.
            canTrace = false;
            if (isSelf)
            {
                BtnFindTaCollider.enabled = false;
                BtnConfessCollider.enabled = false;
                BtnSendPresentCollider.enabled = false;

                BtnFindTaSp.color = Color.black;
                BtnConfessSp.color = Color.black;
                BtnSendSp.color = Color.black;
            }
            else
            {
                BtnFindTaCollider.enabled = true;
                // Confession is enabled only when both the target and the local player are single.
                BtnConfessCollider.enabled = info.IsSingle && CSingleton<ClientCouple>.Singleton.Single;
                BtnSendPresentCollider.enabled = true;

                BtnFindTaSp.color = Color.white;
                BtnConfessSp.color = info.IsSingle && CSingleton<ClientCouple>.Singleton.Single ? Color.white : Color.black;
                BtnSendSp.color = Color.white;

                if (info.IsOnline && CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Trace))
                {
                    m_LblPos.cachedGameObject.SetActive(true);
                    // GetPositionString provides the label text and also reports through canTrace
                    // whether the position can be traced.
                    m_LblPos.text = info.GetPositionString(out canTrace);
                }
            }

            // Covers the self branch and offline targets too, leaving the find button unclickable
            // and black.
            if (!canTrace)
            {
                BtnFindTaCollider.enabled = false;
                BtnFindTaSp.color = Color.black;
            }
        }

        /// <summary>
        /// Deactivates the model root and clears the target even when no character is spawned, so
        /// it can be called repeatedly before each new load.
        /// </summary>
        public void HideModel()
        {
            m_ModelRoot.SetActive(false);
            m_CharacterCtr.TargetPlayer = null;
            if (mOtherCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
            }
        }

        public void ShowUI()
        {
            m_Root.SetActive(true);
        }

        public void HideUI()
        {
            m_Root.SetActive(false);
        }


        /// <summary>
        /// Loads a character with the given model, equipment and spirit. The render texture stays
        /// hidden while loading. The load callback stores the character, sizes its camera to the
        /// texture, and binds it to m_CharacterCtr.
        /// </summary>
        IEnumerator ShowRoleModel(uint modeID, List<ClientData.ClientItemData> equipList, ClientSpiritData spiritData, bool isUseSpiritSkill)
        {
            HideModel();
            m_ModelRoot.SetActive(true);
            m_CharacterCtr.ui_Tx.cachedGameObject.SetActive(false);
            bool isLoad = false;
            Common.AppInterface.GUIModule.ShowUIPlayer(modeID, equipList, result =>
                {
                    isLoad = true;
                    mOtherCharacter = result;
                    mOtherCharacter.CreateRoleCamera(m_CharacterCtr.ui_Tx.width, m_CharacterCtr.ui_Tx.height);
                    m_CharacterCtr.TargetPlayer = mOtherCharacter;
                },
                spiritData, isUseSpiritSkill);

            while (!isLoad)
            {
                yield return null;
            }

            // Waits one extra frame after the load before revealing the texture.
            yield return null;
            m_CharacterCtr.ui_Tx.cachedGameObject.SetActive(true);

            // Turns off the waiting message once the model is visible.
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Checks the blacklist first, then online status; the gift window receives the target's
        /// role id and name.
        /// </summary>
        private void OnClickSendPersent(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_OtherPlayerInfo.RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }

            if (UI_ExpressLoveWnd.IsOnline(m_OtherPlayerInfo.RoleID))
            {
                UIManager.ShowUISync(UIFlag.ui_personal_info_new,
                    UIFlag.ui_present_gift,
                    UIFlag.ui_society,
                    false,
                    new UI_PresentGiftWnd.Content(m_OtherPlayerInfo.RoleID, m_OtherPlayerInfo.Name));
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家不在线"));
            }
        }

        /// <summary>
        /// Requires the target to be not blacklisted, online and single, in that order, before
        /// opening the confession window with m_PlayerInfoID.
        /// </summary>
        private void OnClickBtnConfess(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_OtherPlayerInfo.RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }

            if (UI_ExpressLoveWnd.IsOnline(m_OtherPlayerInfo.RoleID))
            {
                if (m_OtherPlayerInfo.IsSingle)
                {
                    UIManager.ShowUISync(UIFlag.ui_personal_info_new,
                        UIFlag.ui_express_love,
                        UIFlag.ui_society,
                        false,
                        m_PlayerInfoID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("此好友不是单身"));
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家不在线"));
            }
        }

        /// <summary>
        /// For self it opens the player's own info window; for others it checks the blacklist, then
        /// opens the other-player info window with m_PlayerInfoID.
        /// </summary>
        private void OnClickBtnPlayerInfo(GameObject go)
        {
            if (isSelf)
            {
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, 
                    UIFlag.ui_personal_info_new,
                    UIFlag.ui_society,
                    false);
            }
            else
            {
                if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_OtherPlayerInfo.RoleID))
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                    return;
                }
                UIManager.ShowUISync(UIFlag.ui_personal_info_new,
                    UIFlag.ui_other_player_info_new,
                    UIFlag.ui_society,
                    false, m_PlayerInfoID);
            }
        }

        /// <summary>
        /// Apart from the blacklist check, whether tracing is allowed is enforced by the collider
        /// state set in OnGetPlayerInfoRes.
        /// </summary>
        private void OnClickBtnFindTa(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_OtherPlayerInfo.RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }

            CSingleton<ClientRoom>.Singleton.TraceRoomRole(m_OtherPlayerInfo.RoleID);
        }
    }
}
