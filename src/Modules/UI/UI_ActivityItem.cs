using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One handbook activity in the handbook window: how many of its clothes the player has
    /// collected, and whether its reward can be taken or has been; a click asks the handler to
    /// preview the reward.
    /// </summary>
    public class UI_ActivityItem : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClickCell(UI_ActivityItem w);
        }

        [SerializeField]
        private UILabel m_LabelProgress;
        [SerializeField]
        private GameObject m_CanGet;
        [SerializeField]
        private GameObject m_HasGet;

        private IHandler m_Handler;

        public Item_t_Illustratedhandbook_activity Config { get; private set; }

        public IllRewardState RewardState { get; private set; }

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnSelfClick;
        }

        public UI_ActivityItem Instantiate(Transform parent)
        {
            return base.Instantiate<UI_ActivityItem>(parent);
        }

        public void Init(IHandler handler, Item_t_Illustratedhandbook_activity config)
        {
            m_Handler = handler;
            Config = config;
            RefreshUI();
        }

        public void RefreshUI()
        {
            if (Config == null)
            {
                return;
            }
            ClientItem clientItem = CSingleton<ClientItem>.Singleton;
            int collected = 0;
            foreach (Item_t_Illustratedhandbook cloth in Config.ClothConfigs)
            {
                if (clientItem.FinishHandBookList.Contains(cloth.f_IllustratedHandbookID))
                {
                    ++collected;
                }
            }
            m_LabelProgress.text = string.Format("{0}/{1}", collected, Config.ClothConfigs.Count);

            if (clientItem.ActivityIdRewardTimeDict.ContainsKey((byte)Config.f_ID))
            {
                RewardState = IllRewardState.HasGet;
            }
            else if (collected == Config.ClothConfigs.Count)
            {
                RewardState = IllRewardState.CanGet;
            }
            else
            {
                RewardState = IllRewardState.UnCanGet;
            }
            m_CanGet.SetActive(RewardState == IllRewardState.CanGet);
            m_HasGet.SetActive(RewardState == IllRewardState.HasGet);
        }

        private void OnSelfClick(GameObject go)
        {
            if (m_Handler != null)
            {
                m_Handler.OnClickCell(this);
            }
        }
    }
}
