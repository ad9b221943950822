using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// A dance ball gift: the points it takes and the reward for the role's sex; it is claimed
    /// once the points are reached, once for its group.
    /// </summary>
    public class UI_Cell_DanceBall_Gift : MonoBehaviour
    {
        [SerializeField] UILabel lblPoint;
        [SerializeField] UILabel lblReward;
        [SerializeField] GameObject btnGet;
        [SerializeField] GameObject objGot;

        private Item_t_ball_gift m_gift;
        private UI_DanceBall_GiftWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(btnGet).onClick = OnClickGet;
        }

        public void InitInfo(Item_t_ball_gift gift, DancePartyInfo party, UI_DanceBall_GiftWnd wnd)
        {
            m_gift = gift;
            m_wnd = wnd;
            lblPoint.text = gift.f_Point.ToString();
            string reward = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? gift.f_MaleReward : gift.f_FemaleReward;
            StringBuilder text = new StringBuilder();
            foreach (GameHelper.RewardItem item in reward.ParseRewards())
            {
                Item_t_item config = Config_t_item.Singleton.GetConfig(item.ItemID);
                text.AppendFormat("{0}x{1} ", config == null ? item.ItemID.ToString() : config.f_Name, item.ItemCount);
            }
            lblReward.text = text.ToString().TrimEnd();
            bool got = party != null && party.m_listGotGiftGroup.Contains(gift.f_Group);
            objGot.SetActive(got);
            btnGet.SetActive(!got && party != null && party.m_nPoint >= gift.f_Point);
            gameObject.SetActive(true);
        }

        private void OnClickGet(GameObject go)
        {
            m_wnd.GetGift(m_gift.f_RewardID);
        }
    }
}
