/*
 * Runs a slide-in panel for picking a player seated in room positions 4 to 11 and sending a
 * seat-level change for that player. Show and Refresh fill eight player cells from the current
 * room info, hiding cells for empty seats. A cell reports a pick through ChoosePlayer, which
 * stores the role id and moves a marker onto that cell. OK sends the change for the chosen
 * player's seat if that player is still in the room, and then always hides the panel. A
 * full-screen collider and the close button both hide it.
 */
using UnityEngine;
using Common.Messenger;
using UnityEngine.UI;
using ClientData;
using UnityGMClient.MessageStruct;
using Common;
using UnityGMClient.Protocol;
using UnityGMClient.Utility;
using Common.Data;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    /// <summary>
    /// 婚房提升座位
    /// </summary>
    public class UI_MarryPromotePosCtrl : MonoBehaviour
    {
        [SerializeField]
        private TweenPosition tpPromotePos;
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnOK;
        [SerializeField]
        private UI_Cell_PromotePosPlayer[] players;
        [SerializeField]
        private GameObject spChoose;
        [SerializeField]
        private GameObject colliderObj;
        [SerializeField]
        private UIGrid listGrid;

        /// <summary>
        /// 0 means no player has been picked; it is reset on Show and Refresh, and OK sends nothing
        /// while it is 0.
        /// </summary>
        private uint chooseRoleID;
        private int addPos;
        /// <summary>
        /// Set by Show and cleared by Hide, so Refresh rebuilds the list only while the panel is
        /// open.
        /// </summary>
        private bool isShow;

        void Start()
        {
            // The panel starts closed: the tween is parked at its start position, and the
            // outside-tap collider stays off until Show.
            colliderObj.SetActive(false);
            tpPromotePos.enabled = false;
            tpPromotePos.value = tpPromotePos.from;

            UIEventListener.Get(colliderObj).onClick = OnClickClose;
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(btnOK).onClick = OnClickOK;
        }

        public void Show(int pos)
        {
            isShow = true;
            chooseRoleID = 0;
            addPos = pos;
            tpPromotePos.PlayForward();
            spChoose.SetActive(false);
            ClientRoomInfo serverInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            RoomPlayerData player = null;
            int index = 0;
            // Seats 4 to 11 map to cells 0 to 7, for example seat 4 to cell 0 and seat 11 to cell
            // 7, so players needs at least eight entries. Each occupied seat fills its cell, and
            // each empty seat hides it.
            for (int i = 4; i < 12; i++)
            {
                player = serverInfo.GetPlayerByPos(i);
                if (player != null)
                {
                    players[index].Show(player, this);
                }
                else
                {
                    players[index].Hide();
                }
                index++;
            }
            // Turned on only while the panel is open, so a tap outside the list closes it.
            colliderObj.SetActive(true);
            // Hiding cells changes the layout, so the grid is repositioned after filling.
            listGrid.Reposition();
        }

        public void Hide()
        {
            isShow = false;
            tpPromotePos.PlayReverse();
            colliderObj.SetActive(false);
        }

        public void Refresh()
        {
            if (isShow)
            {
                // The pick is cleared because the seat list may have changed.
                chooseRoleID = 0;
                ClientRoomInfo serverInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
                RoomPlayerData player = null;
                int index = 0;
                for (int i = 4; i < 12; i++)
                {
                    player = serverInfo.GetPlayerByPos(i);
                    if (player != null)
                    {
                        players[index].Show(player, this);
                    }
                    else
                    {
                        players[index].Hide();
                    }
                    index++;
                }
                listGrid.Reposition();
            }
        }

        private void OnClickClose(GameObject go)
        {
            Hide();
        }

        private void OnClickOK(GameObject go)
        {
            if (chooseRoleID != 0)
            {
                // Looked up again by id because the chosen player may have left since the pick; in
                // that case no request is sent.
                RoomPlayerData player = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(chooseRoleID);
                if (player != null)
                {
                    // The chosen player's seat position is sent as a short.
                    CSingleton<ClientRoom>.Singleton.SendMsgChangeRoomRolePosLevel((short)(player.rolePos), true);
                }
            }
            Hide();
        }

        public void ChoosePlayer(uint roleID, Transform trans)
        {
            chooseRoleID = roleID;
            // The marker appears on the first pick and then moves to the position of each newly
            // clicked cell.
            if (!spChoose.activeSelf)
            {
                spChoose.SetActive(true);
            }
            spChoose.transform.position = trans.position;
        }
    }
}
