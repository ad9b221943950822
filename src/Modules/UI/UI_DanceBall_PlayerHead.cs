/*
 * A head marker for another player in the dance-ball room, with a button that sends that player a
 * dance invite. InitInfo stores the role id the click uses. Show and IsShow set and read the
 * marker's active state through a cached GameObject.
 */
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Room;
using ClientData;

namespace Modules.UI
{
    public class UI_DanceBall_PlayerHead : MonoBehaviour
    {
        [SerializeField] private GameObject btnInvite;

        private uint roleID;
        private GameObject obj;
        public uint RoleID { get { return roleID; } }
        public GameObject cachedGameObject
        {
            get
            {
                // gameObject is fetched on first use and reused after that.
                if (obj == null)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        private void Awake()
        {
            UIEventListener.Get(btnInvite).onClick = OnClickInvite;
        }

        private void OnClickInvite(GameObject go)
        {
            // Checks run in this order: the target is missing, the local player is seated, the
            // target is seated. The first check that holds shows a tip and stops the invite.
            DanceBallRoom room = AppInterface.RoomModule.GetRoom() as DanceBallRoom;
            RoomPlayer player = room.RemotePlayers[roleID];
            if (player == null)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您邀请的玩家可能掉线了"));
                return;
            }
            if (room.LocalPlayer.roomPlayer.isSitDown)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请您先解除当前交互"));
                return;
            }
            if (player.roomPlayer.isSitDown)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("对方正在休息，目前无法邀请哦"));
                return;
            }
            CSingleton<ClientDanceBall>.Singleton.SendMsgDanceInvite(roleID, false, false);
        }

        public void InitInfo(uint roleID)
        {
            this.roleID = roleID;
        }

        public void Show(bool show)
        {
            cachedGameObject.SetActive(show);
        }

        public bool IsShow()
        {
            return cachedGameObject.activeSelf;
        }
    }
}
