using Aquarium;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The marks that go with one fish of the aquarium window: hungry, and a gift to collect,
    /// which a click collects (the owner's own) or takes (a family member's).
    /// </summary>
    public class UI_Aquarium_FishOpObj : MonoBehaviour
    {
        [SerializeField] private GameObject m_Obj_Hunger;
        [SerializeField] private GameObject m_Btn_Gift;

        public FishInfo info;

        private AquariumFishCtrl m_Fish;
        private bool m_IsSelf;
        private uint m_OwnerID;

        public void Init(AquariumFishCtrl fish)
        {
            m_Fish = fish;
            info = fish.info;
            UIEventListener.Get(m_Btn_Gift).onClick = OnClickGift;
        }

        public void ShowSelfMess()
        {
            m_IsSelf = true;
            m_OwnerID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            UpdateFishHangerInfo();
            UpdateFishGiftInfo();
        }

        public void ShowFriendFishMess(uint ownerID)
        {
            m_IsSelf = false;
            m_OwnerID = ownerID;
            UpdateFishHangerInfo();
            UpdateFishGiftInfo();
        }

        public void UpdateFishHangerInfo()
        {
            if (m_Fish != null)
            {
                m_Fish.info = info;
            }
            m_Obj_Hunger.SetActive(info.m_nHunger == 0);
        }

        public void UpdateFishGiftInfo()
        {
            m_Btn_Gift.SetActive(info.m_listDrop.Count > 0);
        }

        /// <summary>
        /// The fish ate: ClientFish has counted what it gained, the marks follow.
        /// </summary>
        public void EatFoodRes(uint addValue)
        {
            UpdateFishHangerInfo();
        }

        private void OnClickGift(GameObject go)
        {
            if (m_IsSelf)
            {
                CSingleton<ClientFish>.Singleton.SendReward(info.m_nFishID);
            }
            else
            {
                CSingleton<ClientFish>.Singleton.SendCollect(m_OwnerID, info.m_nFishID);
            }
        }

        private void LateUpdate()
        {
            if (m_Fish != null)
            {
                transform.localPosition = m_Fish.transform.localPosition;
            }
        }
    }
}
