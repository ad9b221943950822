using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The gift panel of the family window: the social items in the bag that raise kinship, one
    /// cell each, the member's kinship and what the gift held down would add to it. A released
    /// cell gives its count of the item to the member.
    /// </summary>
    public class UI_FamilySendPresent : MonoBehaviour
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private UI_Cell_FamilyPresent cellTemplate;
        [SerializeField]
        private UILabel lblKinship;
        [SerializeField]
        private UILabel lblAddKinship;

        private ClientFamilyMember member;
        private List<UI_Cell_FamilyPresent> cellList = new List<UI_Cell_FamilyPresent>();

        private void Awake()
        {
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public void Show(ClientFamilyMember familyMember)
        {
            member = familyMember;
            gameObject.SetActive(true);
            Messenger<uint>.RemoveListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);
            Messenger<uint>.AddListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);

            List<ClientItemData> items = CSingleton<ClientItem>.Singleton.GetFilteredBagOfItem(ItemBagFilter_Props.Social);
            int count = 0;
            foreach (ClientItemData item in items)
            {
                if (item.ConfigData == null || item.ConfigData.f_Assignment == 0)
                {
                    continue;
                }
                if (count >= cellList.Count)
                {
                    cellList.Add(NGUITools.AddChild(grid.gameObject, cellTemplate.gameObject).GetComponent<UI_Cell_FamilyPresent>());
                }
                cellList[count++].Show(item, this);
            }
            for (int i = count; i < cellList.Count; i++)
            {
                cellList[i].gameObject.SetActive(false);
            }
            grid.Reposition();
            RefreshKinship();
        }

        public void Hide()
        {
            Messenger<uint>.RemoveListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// What the gift held down would add.
        /// </summary>
        public void UsedItemDisplayKinship(uint kinship)
        {
            lblAddKinship.text = "+" + kinship;
        }

        public void SendPresent(ClientItemData item, byte count)
        {
            if (member == null || item == null)
            {
                return;
            }
            CSingleton<ClientFamily>.Singleton.SendMsgFamilySendKinshipGift(member.roleID, item.SingleID, count);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void OnSendKinshipGiftRes(uint roleID)
        {
            if (member == null || member.roleID != roleID)
            {
                return;
            }
            foreach (UI_Cell_FamilyPresent cell in cellList)
            {
                cell.UpdateItem();
            }
            RefreshKinship();
        }

        private void RefreshKinship()
        {
            lblKinship.text = member.kinshipValue.ToString();
            lblAddKinship.text = "";
        }

        private void OnClickClose(GameObject go)
        {
            Hide();
        }

        private void OnDestroy()
        {
            Messenger<uint>.RemoveListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);
        }
    }
}
