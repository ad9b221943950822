/*
 * One friend row in the travel world invite list. ShowUI fills the name, level, DG name, city and
 * background colour, loads the frame image and head photo, and then shows either Invite or
 * HasInvited from the current scene's invite list in ClientWorld. The invite button sends an
 * invite for the current scene only when UI_Invite_Wnd reports at least one ticket. Every
 * Str_TW_InviteUser message makes each live row recheck its invited state. The listener is added
 * in Start and removed in OnDestroy.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_TravelWorld_Friend : MonoBehaviour
    {
        [SerializeField]
        private UITexture Head;
        [SerializeField]
        private UITexture Frame;
        [SerializeField]
        private UILabel Name;
        [SerializeField]
        private UILabel Level;
        [SerializeField]
        private UILabel DG;
        [SerializeField]
        private UILabel Pos;
        [SerializeField]
        private Transform Invite;
        [SerializeField]
        private Transform HasInvited;
        [SerializeField]
        private UISprite Background;
        
        /// <summary>
        /// Role ID of the friend shown, used by the invite button and by the invited check.
        /// </summary>
        private uint usrId;
        private static bool color;
        private ImageAssetItem frameAsset = null;

        private void Start()
        {
            UIEventListener.Get(Invite.gameObject).onClick = InviteHandler;
            Common.Messenger.Messenger.AddListener("Str_TW_InviteUser", InviteUserAction);
        }

        private void OnDestroy()
        {
            Common.Messenger.Messenger.RemoveListener("Str_TW_InviteUser", InviteUserAction);
        }

        /// <summary>
        /// 邀请一张邀请券
        /// </summary>
        /// <param name="go"></param>
        private void InviteHandler(GameObject go)
        {
            // 先检测自己是否有一张邀请券
            if (UI_Invite_Wnd.Singleton.InviteTicketCount <= 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您还没有邀请券"));
                return;
            }

            // 使用一张
            CSingleton<ClientWorld>.Singleton.SendMsg_InviteUser(Config_t_scene_pay.Singleton.CurSceneID, usrId);
        }


        public void ShowUI(FriendInfo info, Color color)
        {
            if (null != info)
            {
                usrId = info.RoleID;
                Name.text = info.Name;
                Level.text ="lv." + info.Level;
                DG.text = info.DGName;
                Pos.text = info.CityName;
                Background.color = color;

                // The previous frame asset is destroyed before a new one is created, so a reused
                // row holds at most one frame asset.
                ClearIcon();
                string iconName = ItemCommonDef.GetPlayerFrameName(info.frameID);
                frameAsset = new ImageAssetItem("ItemIcon/", iconName);

                frameAsset.Load(() =>
                {
                    Frame.mainTexture = frameAsset.TexObject;
                });
               
                // The head photo is looked up with the local player's server ID together with the
                // friend's role ID and sex.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID
                       , info.RoleID, info.Sex, _data =>
                       {
                           Head.mainTexture = _data.texture;
                       });

                // Sets the button state right away instead of waiting for the next invite message.
                InviteUserAction();
            }
            else
            {
                Debug.LogError("inviteInfo is null");
            }
        }


        void InviteUserAction()
        {

            if (IsInvited(usrId))
            {
                HasInvited.gameObject.SetActive(true);
                Invite.gameObject.SetActive(false);
            }
            else
            {
                HasInvited.gameObject.SetActive(false);
                Invite.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 判断这个好友是否被邀请
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        bool IsInvited(uint roleId)
        {
            var dic = CSingleton<ClientWorld>.Singleton.PaySceneDic;

            // A scene missing from PaySceneDic counts as nobody invited.
            if (dic.ContainsKey(Config_t_scene_pay.Singleton.CurSceneID))
            {
                var sceneId = Config_t_scene_pay.Singleton.CurSceneID;
                return dic[sceneId].inviteRoleList.Contains(roleId);
            }
            return false;
        }
        /// <summary>
        /// Clears both textures and releases the frame asset. The null checks let it run even when
        /// Head or Frame is not assigned.
        /// </summary>
        public void ClearIcon()
        {
            if (null != Head)
            {
                Head.mainTexture = null;
            }
            if (null != Frame)
            {
                Frame.mainTexture = null;
            }

            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }
    }
}
