/*
 * Shows the player's family members as a grid of rows, either for visiting their aquariums or for
 * sending them a fish. On show it picks the mode from the window data, requests the family list,
 * and builds one row per member when a successful reply comes. Replies to visit and send requests
 * then open the other player's aquarium or refresh the rows' send state. In visit mode a one-shot
 * listener fills in the rows' gift markers when family aquarium data arrives.
 */
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;

namespace Modules.UI
{
	public class UI_Aquarium_Family : UIWndBase
	{
        [SerializeField] GameObject m_Btn_Close;
        [SerializeField] GameObject m_Pre_Family;
        [SerializeField] UIGrid m_Obj_Grid;

        private List<ClientFamilyMember> familyList = new List<ClientFamilyMember>();
        private List<UI_Aquarium_FamilyItem> familyItems = new List<UI_Aquarium_FamilyItem>();
        /// <summary>
        /// Refers to the list held by ClientFish, re-fetched on show and after each send. Role IDs
        /// in it count as already sent to.
        /// </summary>
        public List<uint> sendList = new List<uint>();

        private uint PlayerID;
        private bool isVisit;
        private uint fishID;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Close).onClick = OnCloseClick;

        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            InitShow(wndData);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("str_OnAquariumVisit", OnVisitRes);
            Messenger.AddListener("str_OnAquariumSendFish", OnSendRes);
            Messenger<bool, uint, List<ClientFamilyMember>>.AddListener(ClientFamily.strGetFamilyInfoRes, GetFamilyListRes);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("str_OnAquariumVisit", OnVisitRes);
            Messenger.RemoveListener("str_OnAquariumSendFish", OnSendRes);
            Messenger<bool, uint, List<ClientFamilyMember>>.RemoveListener(ClientFamily.strGetFamilyInfoRes, GetFamilyListRes);
        }

        private void InitShow(UIWndData wndData)
        {
            // Window data with an extra value means send mode, and that value is the fish to send;
            // without it the window is in visit mode.
            if (wndData != null && wndData.ExData != null )
            {       
                isVisit = false;
                fishID = (uint)wndData.ExData;
            }
            else
            {
                isVisit = true;
                // Registered only in visit mode and removed by its own handler on the first reply,
                // so the gift markers are filled once per showing.
                Messenger.AddListener("str_OnAquariumGetFamilyInfo", OnGetFamilysInfo);
            }
            sendList = CSingleton<ClientFish>.Singleton.sendList;
            PlayerID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            // The family list reply goes to GetFamilyListRes, and rows are not built until it
            // succeeds.
            CSingleton<ClientFamily>.Singleton.SendMsgGetInfo(PlayerID);
        }

        private void GetFamilyListRes(bool suc, uint s, List<ClientFamilyMember> list)
        {
            // A failed reply leaves the previous list and rows in place.
            if (suc)
            {
                familyList = list;
                ShowFriendList();
            }
        }

        private void ShowFriendList()
        {
            // Asks for the family tanks before creating the items, and the gift markers are filled
            // in when that reply arrives. Items from an earlier reply or showing are removed first.
            for (int i = 0; i < familyItems.Count; i++)
            {
                if (familyItems[i] != null)
                {
                    familyItems[i].DestroyItem();
                    NGUITools.Destroy(familyItems[i].gameObject);
                }
            }
            familyItems.Clear();
            CSingleton<ClientFish>.Singleton.SendGetFamilysAquarium();
            for (int i = 0; i < familyList.Count; i++)
            {
                // Each row is a copy of the template, parented to the grid at unit scale and
                // activated. Reposition after the loop lays them out.
                GameObject obj = Instantiate(m_Pre_Family);
                obj.transform.SetParent(m_Obj_Grid.transform);
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);
                UI_Aquarium_FamilyItem item = obj.GetComponent<UI_Aquarium_FamilyItem>();
                familyItems.Add(item);
                if (isVisit)
                {       
                    item.InitVisitShow(familyList[i]);
                }
                else
                {
                    // In send mode a member counts as already sent to if their role ID is in the
                    // shared send list.
                    item.InitSendShow(familyList[i], fishID, sendList.Contains(familyList[i].roleID));
                }
            }
            m_Obj_Grid.Reposition();
        }

        private void OnVisitRes()
        {
            OtherRolerFish fishInfo = CSingleton<ClientFish>.Singleton.otherRolerFish;
            // Opens the other player's aquarium with the fish data ClientFish stored for the
            // visit.
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_other, UIFlag.none, false, fishInfo, UIFlag.none);
        }

        private void OnSendRes()
        {
            sendList = CSingleton<ClientFish>.Singleton.sendList;
            for (int i = 0; i < familyItems.Count; i++)
            {
                familyItems[i].UpdateInfo();
            }
            // Broadcasts so that listeners of the fish house update refresh after a send.
            Messenger.Broadcast("str_OnAquariumUpdateFishHourse");
        }

        private void OnGetFamilysInfo()
        {
            Messenger.RemoveListener("str_OnAquariumGetFamilyInfo", OnGetFamilysInfo);
            for (int i = 0; i < familyItems.Count; i++)
            {
                familyItems[i].UpdateGiftInfo();
            }
        }

        private void OnCloseClick(GameObject go)
        {
            Close();
        }


        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_family;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Only the rows' frame textures are released here. The row objects stay until the next
            // ShowFriendList destroys them.
            for (int i = 0; i < familyItems.Count; i++)
            {
                familyItems[i].DestroyItem();
            }
        }
	}

}
