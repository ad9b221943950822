using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One tier of a facility action in the build window: what the action at this tier (a row of
    /// the facility table) costs, what it adds to the facility and what it gives; its button
    /// does the action.
    /// </summary>
    public class BuildItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private uint files;
        [SerializeField]
        private UILabel costLbl;
        [SerializeField]
        private UILabel valueLbl;
        [SerializeField]
        private UILabel rewardLbl;
        [SerializeField]
        private GameObject actionBtn;

        private eBaseBuildType buildType;

        private void Awake()
        {
            UIEventListener.Get(actionBtn).onClick = OnClickActionBtn;
        }

        public void InitInfo(eBaseBuildType type)
        {
            buildType = type;
            Item_t_dance_company_facilities cfg = Config_t_dance_company_facilities.Singleton.GetConfig(files);
            if (cfg == null)
            {
                gameObject.SetActive(false);
                return;
            }
            ushort currency = cfg.f_BuildingCurrency;
            uint cost = cfg.f_BuildingNum;
            uint value = cfg.f_BuildingValue;
            string reward = cfg.f_BuildingReward;
            if (type == eBaseBuildType.FosterTree)
            {
                currency = cfg.f_CultureCurrency;
                cost = cfg.f_CultureNum;
                value = cfg.f_CultureValue;
                reward = cfg.f_CultureReward;
            }
            else if (type == eBaseBuildType.CleanHotSpring)
            {
                currency = cfg.f_CleanCurrency;
                cost = cfg.f_CleanNum;
                value = cfg.f_BubbleValue;
                reward = cfg.f_CleanReward;
            }
            ClientItemData item = ClientItemData.CreateItem(currency);
            string costName = item.ConfigData != null ? item.ConfigData.f_Name : currency.ToString();
            costLbl.text = string.Format("{0}x{1}", costName, cost);
            valueLbl.text = "+" + value;
            rewardLbl.text = "";
            if (!string.IsNullOrEmpty(reward))
            {
                GameHelper.RewardItem first = GameHelper.ParseReward(reward);
                ClientItemData rewardItem = ClientItemData.CreateItem(first.ItemID);
                string rewardName = rewardItem.ConfigData != null ? rewardItem.ConfigData.f_Name : first.ItemID.ToString();
                rewardLbl.text = string.Format("{0}x{1}", rewardName, first.ItemCount);
            }
            gameObject.SetActive(true);
        }

        private void OnClickActionBtn(GameObject go)
        {
            CSingleton<ClientDanceRegiment>.Singleton.SendMsgUpdateFacility(buildType, files);
            UIMessageMgr.ShowMsgWait(true);
        }
    }
}
